/*
 * Pause menu panel. Escape toggles show unless lockQuit is set, and any mouse click closes it
 * unless lockAny is set. Each frame the panel's local y eases toward 75 when shown or -145 when
 * hidden, and the cover's alpha toward 0.5 or 0.
 */
using UnityEngine;

public class Quit : MonoBehaviour {
	public bool show;
	
	public SpriteRenderer cover;
	
	public bool lockAny;
	
	public bool lockQuit;
	// Use this for initialization
	public void Start () {
		show = false;
		lockAny = false;
		// Starts locked, so Escape cannot open the menu until lockQuit is cleared.
		lockQuit = true;
	
	
	}
	
	// Update is called once per frame
	public void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape))
		if(!lockQuit)
			show = !show;
		
		// Forces the menu shut while locked, even if show was set elsewhere.
		if(lockQuit && show) show = false;
		
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
		if(!lockAny)
		if(show)
			show = false;
		
		if(show){
		
			float temp;
			Vector3 tempPos;
			
			// At deltaTime 0.02 the gap shrinks 8% a frame, so y moves from -145 to about -127.4.
			temp = Mathf.Lerp(transform.localPosition.y, 75, Time.deltaTime * 4);
        	tempPos = transform.localPosition;
        	tempPos.y = temp;
        	transform.localPosition = tempPos;
			
			temp = Mathf.Lerp(cover.color.a, 0.5f, Time.deltaTime*4);
			Color tempColor;
			tempColor = cover.color;
			tempColor.a = temp;
			cover.color = tempColor;
			
		}else{
			float temp;
			Vector3 tempPos;
			
			temp = Mathf.Lerp(transform.localPosition.y, -145, Time.deltaTime * 4);
        	tempPos = transform.localPosition;
        	tempPos.y = temp;
        	transform.localPosition = tempPos;
			
			temp = Mathf.Lerp(cover.color.a, 0, Time.deltaTime*4);
			Color tempColor;
			tempColor = cover.color;
			tempColor.a = temp;
			cover.color = tempColor;
		
		}
		
	}
}
