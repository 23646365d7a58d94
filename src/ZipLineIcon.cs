/*
 * Zip-line icon that shows beside its target while IconSystem is on. A fresh click while it is
 * hovered selects it and sends this icon's action, ZipPos and standPos to the Move player. Hover
 * is found by testing InputManager.selectPos against the circle collider's bounds. While selected,
 * the icon stays visible and tinted 0.75 and keeps feeding the player positions. It deselects when
 * the player reports nextAction -1 or the user left-clicks off it.
 */
using UnityEngine;

public class ZipLineIcon : MonoBehaviour {
	
	private SpriteRenderer rend;
	public IconSystem IconSystem;
	public int action;
	public Transform target;
	public float speed;
	
	private float wiggleSpeed;
	
	private Vector2 offSet;
	
	private bool on;
	private bool over;
	
	private Move player;
	
	public Transform standPos;
	public Transform ZipPos;
	
	public IconScaleToCamera scaler;
	
	public AudioClip hoverSound;
	
	private CircleCollider2D circle;
	public InputManager inputManager;
	public void Awake(){
		inputManager = (InputManager) GameObject.Find("InputManager").GetComponent ("InputManager");	
	}
	
	public void Start(){
		// Provides the AudioSource that Over plays hoverSound through.
		gameObject.AddComponent(typeof(AudioSource));
		scaler = (IconScaleToCamera) GetComponent("IconScaleToCamera");
		player = (Move) GameObject.Find ("Player").GetComponent ("Move");
		circle = (CircleCollider2D) GetComponent (typeof (CircleCollider2D));
		on = false;
		rend = (SpriteRenderer) GetComponent (typeof (SpriteRenderer));
		Color tempColor = rend.color;
        // Starts invisible; alpha rises only while IconSystem.on or selected.
        tempColor.a = 0;
        rend.color = tempColor;
		wiggleSpeed = Random.Range (1f, 4f);
	}
	
	public void Update () {
		
		if(IconSystem.on){
			// For speed 5 at deltaTime 0.02, each frame covers 10% of the remaining gap.
			transform.position = Vector2.Lerp(transform.position, target.position + (Vector3) offSet, Time.deltaTime * speed);
			Color tempColor;
			
        	tempColor = rend.color;
        	tempColor.a = Mathf.Lerp(rend.color.a, 1, Time.deltaTime * speed);
        	rend.color = tempColor;
			
		}else
		if(!on){
			// An unselected icon with IconSystem off slides back onto the IconSystem while fading
			// out.
			transform.position = Vector2.Lerp(transform.position, IconSystem.gameObject.transform.position, Time.deltaTime * speed);
			Color tempColor;
			
        	tempColor = rend.color;
        	tempColor.a = Mathf.Lerp(rend.color.a, 0, Time.deltaTime * speed);
        	rend.color = tempColor;
		}else{
			transform.position = Vector2.Lerp(transform.position, target.position + (Vector3) offSet, Time.deltaTime * speed);
			Color tempColor;
			
        	tempColor = rend.color;
        	tempColor.a = Mathf.Lerp(rend.color.a, 1, Time.deltaTime * speed);
        	rend.color = tempColor;
		}
		
		// Icons stay enabled only while the player's mode is 0 or 1.
		if(player.mode == 0 || player.mode == 1)
		IconSystem.disabled = false;		
		else
		IconSystem.disabled = true;

		
		if(on){
			scaler.on = true;
			player.ZipPos = ZipPos.position;
			// The player signals -1 to end the selection; nextAction is reset to 0.
			if(player.nextAction == -1){
				player.targetSet = false;
				on = false;
				player.nextAction = 0;
			}
			// Sent every frame so the player tracks standPos's current x.
			player.targetPos.x = standPos.position.x;
			
			Color tempColor;
			
        	tempColor = rend.color;
        	tempColor.r = Mathf.Lerp(rend.color.r, 0.75f, Time.deltaTime * 4);
        	rend.color = tempColor;
			
        	tempColor = rend.color;
        	tempColor.g = Mathf.Lerp(rend.color.g, 0.75f, Time.deltaTime * 4);
        	rend.color = tempColor;
			
        	tempColor = rend.color;
        	tempColor.b = Mathf.Lerp(rend.color.b, 0.75f, Time.deltaTime * 4);
        	rend.color = tempColor;
			
			// A left click away from the icon cancels; a click on it does not.
			if(!over){
				if(Input.GetMouseButtonDown(0)){
					player.targetSet = false;
					on = false;
					player.nextAction = 0;
				}
			}
		}else
		if(!over){
			scaler.on = false;
			
			Color tempColor;
			
        	tempColor = rend.color;
        	tempColor.r = Mathf.Lerp(rend.color.r, 1, Time.deltaTime * 4);
        	rend.color = tempColor;
			
        	tempColor = rend.color;
        	tempColor.g = Mathf.Lerp(rend.color.g, 1, Time.deltaTime * 4);
        	rend.color = tempColor;
			
        	tempColor = rend.color;
        	tempColor.b = Mathf.Lerp(rend.color.b, 1, Time.deltaTime * 4);
        	rend.color = tempColor;
		}
		
		// When neither hovered nor selected, this and the earlier block both ease toward 1, so the
		// colour returns twice as fast.
		if(over){
			Color tempColor;
			
        	tempColor = rend.color;
        	tempColor.r = Mathf.Lerp(rend.color.r, 0.75f, Time.deltaTime * 4);
        	rend.color = tempColor;
			
        	tempColor = rend.color;
        	tempColor.g = Mathf.Lerp(rend.color.g, 0.75f, Time.deltaTime * 4);
        	rend.color = tempColor;
			
        	tempColor = rend.color;
        	tempColor.b = Mathf.Lerp(rend.color.b, 0.75f, Time.deltaTime * 4);
        	rend.color = tempColor;
		}else
		if(!on){
			Color tempColor;
			
        	tempColor = rend.color;
        	tempColor.r = Mathf.Lerp(rend.color.r, 1, Time.deltaTime * 4);
        	rend.color = tempColor;
			
        	tempColor = rend.color;
        	tempColor.g = Mathf.Lerp(rend.color.g, 1, Time.deltaTime * 4);
        	rend.color = tempColor;
			
        	tempColor = rend.color;
        	tempColor.b = Mathf.Lerp(rend.color.b, 1, Time.deltaTime * 4);
        	rend.color = tempColor;
		}
		
		// These run after the tint code, so a hover or selection found now changes the tint from
		// the next frame.
		Over();
		Exit();
		Down();
	}
	
	public void Over(){
		if(circle.bounds.Contains(inputManager.selectPos)){
			if(!over)
			if(rend.color.a > 0.1f){
				audio.volume = 0.05f;
				audio.PlayOneShot(hoverSound);
			}
			over = true;
			scaler.on = true;}
	}
	
	public void Exit(){
		if(!circle.bounds.Contains(inputManager.selectPos)){
			over = false;
			if(!on) scaler.on = false;
		}
	}
	
	public void Down(){
		// action == 1 is InputManager's first pressed frame, so holding the button does not
		// reselect every frame.
		if(inputManager.action == 1 && IconSystem.on && over){
			player.targetSet = true;
			on = true;
			
			player.nextAction = action;
			player.ZipPos = ZipPos.position;
			player.targetPos.x = standPos.position.x;
		}
	}
}
