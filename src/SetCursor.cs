/*
 * Replaces the system mouse cursor with a texture once at Start, using the given hot spot and
 * mode.
 */
using UnityEngine;

public class SetCursor : MonoBehaviour
{
	public Texture2D cursorTexture;
	public CursorMode cursorMode = CursorMode.Auto;
	public Vector2 hotSpot = Vector2.zero;
	
	public void Start()
	{
		UnityEngine.Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
	}
}
