/*
 * Moves this object to the mouse position in world space each frame, using the main camera rather
 * than the cam field.
 */
using UnityEngine;

public class Cursor : MonoBehaviour
{
public Camera cam;
	
	public void Start()
	{
	}
	
	public void Update ()
	{
		transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		 
		 // Keep the cursor on z level 0.
		 transform.position = new Vector3 (transform.position.x, transform.position.y, 0);
	}
}
