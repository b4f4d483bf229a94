// Stand-in for the plug-in's scene helpers that the SA_* components call: only the members that the
// project calls, written from the callers.
using System;
using UnityEngine;

/// <summary>The one T in the scene, found or created on first use.</summary>
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	static T found;

	public static T instance => found ??= FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
}

public class SALevelLoader : SA_Singleton<SALevelLoader>
{
	public void LoadLevel(string name)
	{
		Application.LoadLevel(name);
	}
}

/// <summary>Raises ActionClick when the object is clicked (Unity's OnMouseUpAsButton message).</summary>
public class DefaultPreviewButton : MonoBehaviour
{
	public event Action ActionClick;

	void OnMouseUpAsButton()
	{
		ActionClick?.Invoke();
	}
}

public static class PreviewScreenUtil
{
	/// <summary>The object's renderer bounds, in screen pixels of the main camera.</summary>
	public static Rect getObjectBounds(GameObject go)
	{
		Bounds bounds = go.GetComponent<Renderer>().bounds;
		Vector3 min = Camera.main.WorldToScreenPoint(bounds.min);
		Vector3 max = Camera.main.WorldToScreenPoint(bounds.max);
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}
}
