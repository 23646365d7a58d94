/*
 * Drives one clickable icon that, while its IconSystem is active, glides from the system's
 * position to a target and fades in, and otherwise glides back and fades out. Each frame Update
 * moves and tints the sprite, lets the player's mode gate the shared IconSystem, then runs Over,
 * Exit and Down against InputManager.selectPos. A press on a hovered icon in Down hands action,
 * targetObject and standPos to the shared Move. Later frames watch Move.nextAction to finish or
 * cancel the approach and turn the player to face along direction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HookIcon : MonoBehaviour
{
	SpriteRenderer rend ;
	public IconSystem IconSystem;
	public int action ;
	public Transform target;
	public float speed;
	float wiggleSpeed ;
	Vector2 offSet ;
	
	bool on;
	bool over;
	Move player ;
	
	public Transform standPos;
	public GameObject targetObject  ;
	
	/// <summary>
	/// Resolved in Awake so it is already set when Over, Exit and Down read it on the first Update.
	/// </summary>
	public void Awake(){
		inputManager = GameObject.Find("InputManager").GetComponent("InputManager") as InputManager;
	}
	
	/// <summary>
	/// The AudioSource is added because Over plays the hover sound through gameObject.audio; alpha
	/// starts at 0 so the icon stays hidden until Update fades it in.
	/// </summary>
	public void Start () {
		
		gameObject.AddComponent(typeof(AudioSource));
		scaler = GetComponent("IconScaleToCamera") as IconScaleToCamera;
		circle = GetComponent(typeof(CircleCollider2D)) as CircleCollider2D;
		
		player = GameObject.Find("Player").GetComponent("Move") as Move;
		
		on = false;
		
		rend = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		
		rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,0);
		
		wiggleSpeed = UnityEngine.Random.Range(1f,4f);
	}
	
	public int direction ;
	public bool resetPull ;
	   
	public void Update () {
		if(this.IconSystem.on){
			// Frame-rate dependent easing: with speed 5 and deltaTime 0.02 the icon covers 10% of
			// the remaining gap each frame.
			transform.position = Vector2.Lerp(transform.position , target.position+(Vector3)offSet , Time.deltaTime*speed);
			rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,Mathf.Lerp(rend.color.a , 1 , Time.deltaTime*speed));
		}
		else if(!on)
		{
			transform.position = Vector2.Lerp(transform.position , IconSystem.gameObject.transform.position , Time.deltaTime*speed);
			rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,Mathf.Lerp(rend.color.a , 0 , Time.deltaTime*speed));
		}
		else{
			transform.position = Vector2.Lerp(transform.position , target.position+(Vector3)offSet , Time.deltaTime*speed);
			rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,Mathf.Lerp(rend.color.a , 1 , Time.deltaTime*speed));
		}
		
		// Only player modes 0 and 1 allow icons; any other mode sets disabled, which
		// IconSystem.Update folds into its on flag.
		if(player.mode == 0||player.mode == 1)
			this.IconSystem.disabled = false ;
		else
			this.IconSystem.disabled = true ;
		
		if(on){
			scaler.on = true;
			player.targetObject = targetObject ;
			// When Move sets nextAction to -1, the player is turned to face direction through the
			// sign of localScale.x, the IconSystem is shut down so its icons hide, and nextAction
			// is reset to 0, which the next check then treats as a stop.
			if(player.nextAction == -1){
				player.targetSet = false;
				Vector3 facing = player.gameObject.transform.localScale ;
				facing.x = direction ;
				player.gameObject.transform.localScale = facing ;
				// Only with resetPull does Reset clear shutDown after one second; otherwise this
				// code leaves it set.
				if(resetPull){
					StartCoroutine(Reset());
				}	
				this.IconSystem.shutDown = true;
				on = false;
				player.nextAction = 0;
			}
			// nextAction 0 means no pending action (set just above, or by a click elsewhere), so
			// the player is told to stop where it stands.
			if(player.nextAction == 0){
				player.targetPos.x = player.gameObject.transform.position.x;
				on = false; 
			}
			// Skipped once the resets above let go, so their stop in place holds.
			if(on) player.targetPos.x = standPos.position.x;
			Color tint = rend.color ;
			// Eases each channel toward 0.75 grey at rate 4: from 1.0 with deltaTime 0.02, r
			// becomes 1 + (0.75 - 1) * 0.08 = 0.98.
			tint.r = Mathf.Lerp(rend.color.r , 0.75f , Time.deltaTime*4);
			rend.color = tint ;
			
			tint = rend.color ;
			tint.g = Mathf.Lerp(rend.color.g , 0.75f , Time.deltaTime*4);
			rend.color = tint ;
			
			tint = rend.color ;
			tint.b = Mathf.Lerp(rend.color.b , 0.75f , Time.deltaTime*4);
			rend.color = tint ;
			// A click while the pointer is not over this icon cancels the chosen action.
			if(!over)
			{
				if(Input.GetMouseButtonDown(0)){
					player.targetSet = false;
					on = false; 
					player.nextAction = 0;
				}
			}
		}
		else if(!over){
			scaler.on = false;
			Color tint = rend.color ;
			tint.r = Mathf.Lerp(rend.color.r , 1 , Time.deltaTime*4);
			rend.color = tint ;
			
			tint = rend.color ;
			tint.g = Mathf.Lerp(rend.color.g , 1 , Time.deltaTime*4);
			rend.color = tint ;
			
			tint = rend.color ;
			tint.b = Mathf.Lerp(rend.color.b , 1 , Time.deltaTime*4);
			rend.color = tint ;
		}
		
		// Hover greys the icon even when it is not chosen, and white is eased only when it is
		// neither hovered nor chosen, so the two tint blocks never pull in opposite directions in
		// one frame.
		if(over)
		{
			Color tint = rend.color ;
			tint.r = Mathf.Lerp(rend.color.r , 0.75f , Time.deltaTime*4);
			rend.color = tint ;
			
			tint = rend.color ;
			tint.g = Mathf.Lerp(rend.color.g , 0.75f , Time.deltaTime*4);
			rend.color = tint ;
			
			tint = rend.color ;
			tint.b = Mathf.Lerp(rend.color.b , 0.75f , Time.deltaTime*4);
			rend.color = tint ;
		}
		else
		if(!on){
			Color tint = rend.color ;
			tint.r = Mathf.Lerp(rend.color.r , 1 , Time.deltaTime*4);
			rend.color = tint ;
			
			tint = rend.color ;
			tint.g = Mathf.Lerp(rend.color.g , 1 , Time.deltaTime*4);
			rend.color = tint ;
			
			tint = rend.color ;
			tint.b = Mathf.Lerp(rend.color.b , 1 , Time.deltaTime*4);
			rend.color = tint ;
		}

		// Input runs last, so a click taken in Down is acted on by the on block in the following
		// frame.
		Over();
		Exit();
		Down();
	}
	
	public IconScaleToCamera scaler;
	public AudioClip hoverSound ;
	CircleCollider2D circle ;
	public InputManager inputManager ;
	
	/// <summary>
	/// The hover sound plays only on the frame the pointer enters, and only if the icon is visibly
	/// faded in (alpha above 0.1).
	/// </summary>
	public void Over(){
		if(circle.bounds.Contains(inputManager.selectPos))
		{
			if(!over)
				if(rend.color.a > 0.1f){
					gameObject.audio.volume = 0.05f ;
					gameObject.audio.PlayOneShot(hoverSound);
				}
			over = true;
			scaler.on = true ;
		}
	}
	
	public void Exit(){
		if(!circle.bounds.Contains(inputManager.selectPos)){
			over = false ;
			// A chosen icon keeps its scaler on after the pointer leaves.
			if(!on)
				scaler.on = false ;
		}
	}
	
	
	public void Down(){
		// Needs inputManager.action 1, an active IconSystem and the pointer over this icon.
		if(inputManager.action == 1 && this.IconSystem.on){
			if(over)
			{
				player.targetSet = true;
				on = true;
				player.nextAction = action ;
				player.targetObject = targetObject ;
				player.targetPos.x = standPos.position.x;
			}
		}
	}
	
	public IEnumerator Reset(){
		yield return new WaitForSeconds(1);
		this.IconSystem.shutDown=false ;
	}
	
}
