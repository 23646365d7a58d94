using UnityEngine;

/// <summary>Test helpers on top of the rig: the pointer at a world point, and what a renderer shows.</summary>
public static class Kit
{
	public static string Sprite(Component c)
	{
		Sprite s = c.GetComponent<SpriteRenderer>().sprite;
		return s == null ? null : s.name;
	}

	/// <summary>Puts the mouse on the screen pixel that shows this world point through the main camera.</summary>
	public static void PointAt(float x, float y)
	{
		Camera cam = Camera.main;
		float unit = 2 * cam.orthographicSize / UnityEngine.Screen.height;
		Engine.SetMouse((x - cam.transform.position.x) / unit + UnityEngine.Screen.width / 2f, (y - cam.transform.position.y) / unit + UnityEngine.Screen.height / 2f);
	}

	public static void ClickAt(float x, float y, int button = 0)
	{
		PointAt(x, y);
		Engine.SetMouseButton(button, true);
		Rig.Step();
		Engine.SetMouseButton(button, false);
		Rig.Step();
	}
}
