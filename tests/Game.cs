using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>The example, started as a player starts it, in a fresh working directory (or a given one,
/// to keep its saved settings); commands go in, screen lines come out.</summary>
sealed class Game : IDisposable
{
	readonly Process process;
	public readonly string Dir;
	public string Screen { get; private set; }
	/// <summary>The lines that the last command printed before its screen line.</summary>
	public List<string> Printed { get; private set; }
	/// <summary>Every line printed so far.</summary>
	public readonly List<string> Log = new List<string>();

	public Game(string dir = null, string prefs = null)
	{
		Dir = dir ?? Directory.CreateTempSubdirectory("game").FullName;
		if (prefs != null)
		{
			File.WriteAllText(Path.Combine(Dir, "PlayerPrefs.txt"), prefs);
		}
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
		{
			WorkingDirectory = Dir, RedirectStandardInput = true, RedirectStandardOutput = true,
		};
		process = Process.Start(start);
		Read();
	}

	void Read()
	{
		Printed = new List<string>();
		string line;
		while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("screen:") && !line.StartsWith("commands:"))
		{
			Printed.Add(line);
		}
		Log.AddRange(Printed);
		Screen = line ?? throw new InvalidOperationException("the game ended: " + string.Join("\n", Printed));
	}

	public string Do(string command)
	{
		process.StandardInput.WriteLine(command);
		Read();
		return Screen;
	}

	public string Part(string name) => Regex.Match(Screen, @"\| " + name + @" ([^|]*)").Groups[1].Value.Trim();
	public string Text(string name) => Regex.Match(Screen, " " + name + "=\"([^\"]*)\"").Groups[1].Value;
	public bool Shows(string text) => Regex.IsMatch(Screen, " " + text + "=\"");
	public string Panels => Regex.Match(Screen, "panels (\\S*)").Groups[1].Value;
	public string NextSide => Part("next").Split(' ')[0];
	public float Camera => float.Parse(Part("camera"), System.Globalization.CultureInfo.InvariantCulture);

	public void Hop() => Do(NextSide == "L" ? "left" : "right");
	public void Miss() => Do(NextSide == "L" ? "right" : "left");

	/// <summary>Plays one game from the home screen to the game-over screen with this many points.</summary>
	public void PlayGame(int points)
	{
		Do("play");
		for (int i = 0; i < points; i++)
		{
			Hop();
		}
		Miss();
		Do("wait 2.5");
	}

	public string Prefs => File.ReadAllText(Path.Combine(Dir, "PlayerPrefs.txt"));

	public void Dispose()
	{
		process.StandardInput.Close();
		process.WaitForExit();
	}
}
