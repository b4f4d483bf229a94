/*
 * Runs the scene's components in-process on the stub engine. Each test builds GameObjects, adds
 * components, sometimes advances the host with Host.Frame, then checks component state or the text
 * that stub calls printed. The static constructor makes one camera at (0, 0, -10) with size 5. Its
 * view is 10 units high and 10 × 1080 / 1920 = 5.625 units wide, and the placement tests measure
 * against it. Printed captures what Application.OpenURL and LoadLevel write, since the stub only
 * prints them.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The scene's components and the message bus, run in-process by the stand-in host (jobs 10 to
/// 15). One class, so they share the scene one at a time; the main camera sits at (0, 0, -10) with size 5.</summary>
public class ComponentTests
{
	static readonly Camera mainCamera;

	static ComponentTests()
	{
		mainCamera = NewCamera(new Vector3(0f, 0f, -10f), 5f);
	}

	static Camera NewCamera(Vector3 position, float size)
	{
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.transform.position = position;
		camera.orthographicSize = size;
		return camera;
	}

	/// <summary>
	/// Swaps Console.Out for a StringWriter while the action runs. The finally block restores the
	/// real console even if the action throws, so later output is not left going into the writer.
	/// </summary>
	static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		var writer = new StringWriter();
		Console.SetOut(writer);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return writer.ToString();
	}

	[Fact]
	public void LabelReadsTheFirstTextMeshAndWritesEveryOne()
	{
		var go = new GameObject("Label");
		SA_Label label = go.AddComponent<SA_Label>();
		// With no TextMesh yet, the label reads as an empty string rather than failing.
		Assert.Equal("", label.text);
		TextMesh first = go.AddComponent<TextMesh>();
		var child = new GameObject("Child");
		child.transform.parent = go.transform;
		TextMesh second = child.AddComponent<TextMesh>();
		second.text = "old";

		// Writing the label overwrites every TextMesh under it, including the child's "old".
		// Reading afterwards follows only the first TextMesh, as the next two lines show.
		label.text = "hello";

		Assert.Equal(("hello", "hello"), (first.text, second.text));
		first.text = "first";
		Assert.Equal("first", label.text);
	}

	[Fact]
	public void StatusBarTextGoesToTheSceneStatusBarAndIsIgnoredWithoutOne()
	{
		// With no status bar in the scene, the static setter drops the text and the getter gives
		// "".
		SA_StatusBar.text = "lost";
		Assert.Equal("", SA_StatusBar.text);

		var go = new GameObject("StatusBar");
		SA_StatusBar bar = go.AddComponent<SA_StatusBar>();
		bar.title = go.AddComponent<TextMesh>();
		bar.shadow = new GameObject("Shadow").AddComponent<TextMesh>();
		SA_StatusBar.text = "Ready";

		Assert.Equal(("Ready", "Ready", "Ready"), (SA_StatusBar.text, bar.title.text, bar.shadow.text));
		// The test's first assertion needs a scene with no active status bar, so this bar is
		// deactivated at the end.
		go.SetActive(false);
	}

	[Fact]
	public void TextureChangesThisRendererOnly()
	{
		var shared = new Material { mainTexture = new Texture { name = "a" } };
		Renderer mine = new GameObject("Mine").AddComponent<Renderer>();
		Renderer other = new GameObject("Other").AddComponent<Renderer>();
		mine.material = other.material = shared;
		SA_Texture texture = mine.gameObject.AddComponent<SA_Texture>();
		Host.Frame();

		// Both renderers started with one shared material, yet only this renderer ends with "b".
		// The other renderer and the shared material both keep "a".
		texture.texture = new Texture { name = "b" };

		Assert.Equal(("b", "a", "a"), (texture.texture.name, other.material.mainTexture.name, shared.mainTexture.name));
	}

	/// <summary>
	/// Counts the Ping messages that SendMessage delivers to its object.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public int pings;
		void Ping() => pings++;
	}

	[Fact]
	public void ClickActionsFireOnlyThroughAPreviewButton()
	{
		var button = new GameObject("Button");
		button.AddComponent<DefaultPreviewButton>();
		button.AddComponent<SAOpenUrlOnClick>().url = "https://example.org/more";
		Receiver receiver = new GameObject("Receiver").AddComponent<Receiver>();
		SASendMessageOnClick send = button.AddComponent<SASendMessageOnClick>();
		(send.Reciver, send.MethodName) = (receiver.gameObject, "Ping");
		// A second sender on the same button targets an object with no Ping method. The expected
		// output holds no line for it.
		SASendMessageOnClick ignored = button.AddComponent<SASendMessageOnClick>();
		(ignored.Reciver, ignored.MethodName) = (new GameObject("Deaf"), "Ping");
		button.AddComponent<SALoadedSceneOnClick>().levelName = "Level2";
		// Carries a URL action but no DefaultPreviewButton, so its URL must not appear in the
		// output.
		var plain = new GameObject("Plain");
		plain.AddComponent<SAOpenUrlOnClick>().url = "https://example.org/never";
		Host.Frame();

		string printed = Printed(() =>
		{
			button.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			plain.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
		});

		// The button's URL is printed, then its level. The \r characters are stripped so the
		// comparison also holds where lines end in \r\n.
		Assert.Equal("open url: https://example.org/more\nload level: Level2\n", printed.Replace("\r", ""));
		Assert.Equal(1, receiver.pings);
	}

	/// <summary>
	/// Counts every message that the message system hands to it.
	/// </summary>
	class Listener : MyMonoBehavior
	{
		public int messages;
		public override void ExecuteRecivedMessage(GameMessages.GameMessage iMessageID, object iArgs = null) => messages++;
	}

	[Fact]
	public void ADestroyedBehaviourHearsNoMoreMessages()
	{
		var go = new GameObject("Listener");
		go.SetActive(false);
		Listener listener = go.AddComponent<Listener>();
		// Awake and OnDestroy are sent by hand. The two MSG_GAMESTART sends fall on either side of
		// OnDestroy, so a count of 1 means only the first one arrived.
		go.SendMessage("Awake", SendMessageOptions.DontRequireReceiver);
		MessageSystemSubject.Instance.SendGameplayMessage(GameMessages.GameMessage.MSG_GAMESTART);
		go.SendMessage("OnDestroy", SendMessageOptions.DontRequireReceiver);
		MessageSystemSubject.Instance.SendGameplayMessage(GameMessages.GameMessage.MSG_GAMESTART);
		Assert.Equal(1, listener.messages);
	}

	/// <summary>
	/// Builds an object with a Renderer at a uniform scale and an XMaxSize of 10, the 10 % used in
	/// the sums below.
	/// </summary>
	static XScaleModifayer Scaled(float scale, bool scaleDownOnly, bool calulateStartOnly = false)
	{
		var go = new GameObject("Scaled");
		go.AddComponent<Renderer>();
		go.transform.localScale = new Vector3(scale, scale, 1f);
		XScaleModifayer modifier = go.AddComponent<XScaleModifayer>();
		(modifier.scaleDownOnly, modifier.calulateStartOnly, modifier.XMaxSize) = (scaleDownOnly, calulateStartOnly, 10f);
		return modifier;
	}

	[Fact]
	public void XScaleFitsTheWidthToAShareOfTheScreen()
	{
		// 10 % of 1080 pixels is 108 pixels; one world unit is 1080 / 5.625 = 192 pixels wide.
		XScaleModifayer wide = Scaled(1f, true), narrowKept = Scaled(0.25f, true), narrowGrown = Scaled(0.25f, false);
		XScaleModifayer startOnly = Scaled(1f, false, true);
		Host.Frame();
		Assert.Equal(0.5625f, wide.transform.localScale.x, 3);
		// Under scaleDownOnly, 0.25 is already narrower than the 0.5625 target, so it is kept.
		// Without the flag, the same start scale is grown to 0.5625.
		Assert.Equal(0.25f, narrowKept.transform.localScale.x, 3);
		Assert.Equal(0.5625f, narrowGrown.transform.localScale.x, 3);

		wide.transform.localScale = startOnly.transform.localScale = new Vector3(2f, 2f, 1f);
		Host.Frame();
		// At the next frame the regular modifier refits a scale of 2 back to 0.5625, while the
		// start-only one keeps 2.
		Assert.Equal(0.5625f, wide.transform.localScale.x, 3);
		Assert.Equal(2f, startOnly.transform.localScale.x, 3);
	}

	/// <summary>
	/// Anchors sit at x 0, 540 or 1080 and y 0, 960 or 1920. The (20, 10) offset is added to x
	/// except on the right, where it is subtracted. It is subtracted from y except at the bottom,
	/// where it is added. For example, UpperRight gives (1080 − 20, 1920 − 10) = (1060, 1910).
	/// </summary>
	[Theory]
	[InlineData(ScreenPosition.UpperLeft, 20, 1910)]
	[InlineData(ScreenPosition.UpperMiddle, 560, 1910)]
	[InlineData(ScreenPosition.UpperRight, 1060, 1910)]
	[InlineData(ScreenPosition.Left, 20, 950)]
	[InlineData(ScreenPosition.Middle, 560, 950)]
	[InlineData(ScreenPosition.Right, 1060, 950)]
	[InlineData(ScreenPosition.LowerLeft, 20, 10)]
	[InlineData(ScreenPosition.LowerMiddle, 560, 10)]
	[InlineData(ScreenPosition.LowerRight, 1060, 10)]
	public void ScreenPlacementPutsTheObjectOnEachAnchorWithItsOffset(ScreenPosition anchor, float x, float y)
	{
		var go = new GameObject("Placed");
		go.transform.position = new Vector3(7f, 7f, 2f);
		go.ScreenPlacement(anchor, new Vector2(20f, 10f));

		Vector3 screen = mainCamera.WorldToScreenPoint(go.transform.position);
		// Rounding to whole pixels absorbs float error, and z must stay at the object's own 2.
		Assert.Equal((x, y, 2f), ((float)Math.Round(screen.x), (float)Math.Round(screen.y), go.transform.position.z));
	}

	[Fact]
	public void ScreenPlacementWorldPointsWorkedOutByHand()
	{
		var go = new GameObject("Placed");
		go.transform.position = new Vector3(0f, 0f, 2f);
		Camera other = NewCamera(new Vector3(10f, 20f, -5f), 2f);

		// (1060, 1910) on 1080 x 1920 with a 5.625 x 10 view centred on (0, 0).
		go.ScreenPlacement(ScreenPosition.UpperRight, new Vector2(20f, 10f));
		// Worked: x = (1060 / 1080 − 0.5) × 5.625 ≈ 2.708 and y = (1910 / 1920 − 0.5) × 10 ≈
		// 4.948.
		Assert.Equal((2.708f, 4.948f, 2f), Rounded(go.transform.position));
		// With no offset, Middle lands exactly on the view centre.
		go.transform.ScreenPlacement(ScreenPosition.Middle);
		Assert.Equal((0f, 0f, 2f), Rounded(go.transform.position));
		// The other camera's 2.25 x 4 view is centred on (10, 20); (560, 950) is 20 px right, 10 px down.
		go.ScreenPlacement(ScreenPosition.Middle, new Vector2(20f, 10f), other);
		// Worked: x = 10 + (560 / 1080 − 0.5) × 2.25 ≈ 10.042 and y = 20 + (950 / 1920 − 0.5) × 4
		// ≈ 19.979.
		Assert.Equal((10.042f, 19.979f, 2f), Rounded(go.transform.position));
		go.transform.ScreenPlacement(ScreenPosition.LowerLeft, other);
		// With no offset, LowerLeft is the view's corner: 10 − 2.25 / 2 = 8.875 and 20 − 4 / 2 =
		// 18.
		Assert.Equal((8.875f, 18f, 2f), Rounded(go.transform.position));
		// Deactivated so that the other tests keep measuring against mainCamera.
		other.gameObject.SetActive(false);
	}

	/// <summary>
	/// Rounds to three decimals so that the tuples compare exactly against hand-worked values.
	/// </summary>
	static (float, float, float) Rounded(Vector3 v) =>
		((float)Math.Round(v.x, 3), (float)Math.Round(v.y, 3), (float)Math.Round(v.z, 3));
}
