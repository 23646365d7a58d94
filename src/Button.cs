/*
 * Menu button whose grey tint eases toward 0.5 while hovered and back to 1 otherwise. A click
 * either exits the application or closes the Quit menu. Hovering a quit button sets
 * manager.lockAny, so Quit's click-anywhere-to-close check skips that click.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	public SpriteRenderer rend;
	
	public Quit manager;
	public bool over;
	public bool quit;
	public Move player;
	public void Start () {
		player = (Move) GameObject.Find("Player").GetComponent ("Move");
		rend = (SpriteRenderer) GetComponent (typeof (SpriteRenderer));
		
		over = false;
	}
	
	public void Update () {
		if(over){
			
			float temp;
			Color tempColor;
			
			// All three channels take the value derived from blue. At deltaTime 0.02 blue 1
			// becomes 0.96.
			temp = Mathf.Lerp(rend.color.b, 0.5f, Time.deltaTime * 4);
			tempColor = rend.color;
			tempColor.b = temp;
			rend.color = tempColor;
			
			tempColor = rend.color;
			tempColor.g = temp;
			rend.color = tempColor;
			
			tempColor = rend.color;
			tempColor.r = temp;
			rend.color = tempColor;

		}else{
			
			float temp;
			Color tempColor;
			
			temp = Mathf.Lerp(rend.color.b, 1, Time.deltaTime * 4);
			tempColor = rend.color;
			tempColor.b = temp;
			rend.color = tempColor;
			
			tempColor = rend.color;
			tempColor.g = temp;
			rend.color = tempColor;
			
			tempColor = rend.color;
			tempColor.r = temp;
			rend.color = tempColor;
		}
		
		
	}
	
	public void OnMouseDown () {
		// Clicks do nothing unless the menu is showing.
		if(manager.show)
		if(quit)
		{
			print ("QUIT!");
			Application.Quit();
		}else{
		manager.show = false;
		}
	}
	
	public void OnMouseOver () {
		over = true;
		if(quit)manager.lockAny = true;
	}
	public void OnMouseExit () {
		over = false;
		if(quit) manager.lockAny = false;
	}
	
	
}
