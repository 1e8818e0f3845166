using UnityEngine;

/// <summary>
/// Small helpers the host uses to build scene and prefab objects in code, since no editor-made scene exists.
/// </summary>
public static class Build
{
	/// <summary>
	/// A new object under parent (or at the root), at the given local position.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	/// <summary>
	/// A new child object carrying one component of type T.
	/// </summary>
	public static T Child<T>(GameObject parent, string name, float x = 0f, float y = 0f) where T : Component
	{
		return Obj(name, parent, x, y).AddComponent<T>();
	}

	public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}
}
