/*
 * Each frame maps the mouse position into world space through two cameras and advances two press
 * counters, action for the left button and action2 for the right, which other scripts poll. A
 * counter goes 0 to 1 on the first pressed frame, 1 to 2 while held, 2 to 3 on the first released
 * frame, then 3 to 0. A press lasting one frame goes 1 to 0. A press starting while the counter is
 * 3 holds it at 3 until release.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	public Camera cam1;
	public Camera cam2;

	public Vector2 selectPos;
	public Vector2 guiPos;
	
	public int action;
	public int action2;
	
	public Vector2 offSet;
	
	public float actionDist;
	// Use this for initialization
	public void Start () {	
	}
	
	// Update is called once per frame
	public void Update () {
		
		// Only the mouse path runs here; touchInput is not called from this class.
		mouseInput();	
	}
	
	public void touchInput () {
		actionDist = 200;
		//Mobile Input - Touch Event
		if(Input.touchCount > 0){
			selectPos = cam1.ScreenToWorldPoint(Input.GetTouch(0).position);
			guiPos = cam2.ScreenToWorldPoint(Input.GetTouch(0).position);
			Vector3 tempPos;
			tempPos = transform.position;
			tempPos.x = selectPos.x;
			transform.position = tempPos;
			tempPos = transform.position;
			tempPos.y = selectPos.y;
			transform.position = tempPos;
			// The 1-to-2 check comes first so a counter at 0 stops at 1 this frame instead of
			// jumping to 2.
			if(action == 1) action = 2;
			if(action == 0) action = 1;
		}else{
			// With no touch, guiPos is parked far outside any on-screen position.
			guiPos = new Vector2(-999999, -999999);
			if(action == 3) action = 0;
			if(action == 2) action = 3;
			if(action == 1) action = 0;
		}
		
		if(Input.touchCount > 1){
			if(action2 == 1) action2 = 2;
			if(action2 == 0) action2 = 1;
		}else{
			if(action2 == 3) action2 = 0;
			if(action2 == 2) action2 = 3;
			if(action2 == 1) action2 = 0;
		}
	}
	
	public void mouseInput () {
		//Mobile, computer
		
		actionDist = 75;
		
		selectPos = cam1.ScreenToWorldPoint(Input.mousePosition);
		guiPos = cam2.ScreenToWorldPoint(Input.mousePosition);
		
		if(Input.GetMouseButton (0)){
			if(action == 1) action = 2;
			if(action == 0) action = 1;
		}else{
			if(action == 3) action = 0;
			if(action == 2) action = 3;
			if(action == 1) action = 0;
		}
		if(Input.GetMouseButton (1)){	
			if(action2 == 1) action2 = 2;
			if(action2 == 0) action2 = 1;
		}else{
			if(action2 == 3) action2 = 0;
			if(action2 == 2) action2 = 3;
			if(action2 == 1) action2 = 0;
		}	
	}
}
