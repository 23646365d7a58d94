using UnityEngine;
using System.Collections;


/// <summary>
/// Cloud platform that bursts after the player enters the column, kills them if they stay, and
/// reforms when they leave.
/// </summary>
[System.Serializable]
public class CloudPlatform : MonoBehaviour 
{
	//ALLOW FOR ONE WAY BOUNCING
	//USE A TRIGGER TO DESTROY THE PLATFORM OR REPRODUCE THE PLATFORM
	public Transform left;
	
	public Transform right;
	
	private SpriteRenderer rend;
	
	private Animator control;
	
	private CloudManager manager;
	
	private Move player;
	
	private Transform playerPos;
	
	public RuntimeAnimatorController idle;
	
	public RuntimeAnimatorController fall;
	
	public RuntimeAnimatorController rise;
	
	//STATE 0 = ON
	//STATE 1 = FALL
	//STATE 2 = RISE
	//STATE 3 = STAY FALL
	public int state;

	public AudioClip burstSound;
	public AudioClip reformSound;
	
	//STATE 4 = STAY UP
	public virtual void Start ()
	{
		// Adds the AudioSource played through audio below.
		gameObject.AddComponent(typeof(AudioSource));
		state = 0;
		player = GameObject.Find("Player").GetComponent("Move") as Move;
		playerPos = GameObject.Find("Player").transform;
		// Needs a parent with a CloudManager.
		manager = transform.parent.GetComponent("CloudManager") as CloudManager;
		
		rend = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		control = GetComponent(typeof(Animator)) as Animator;
		
		StartCoroutine(Cloud());
	}
	
	public virtual IEnumerator Cloud()
	{
		while(true)
		{
			if(playerPos.position.x <= left.position.x)
			{
				//NOT WITHIN THE BOUNDS
				
			}
			else if(playerPos.position.x >= right.position.x)
			{
				//NOT WITHIN THE BOUNDS
				
			}
			else if(player.mode != -10) 
			{
				//CHECK TO SEE IF PLAYER IS IN THE COLUMN AREA
				if(manager.within == true)
				{
					//WITHIN THE BOUNDS
					if(state == 3)
					{
						//CAUSE A CLOUD FAILURE
						player.fall = true;
						// Standing in the area once the cloud is gone kills the player.
						player.mode = -10;
						
					}
					if(state == 0) 
					{
				
						// Running gives 0.4 s grace, otherwise 0.05 s; the whole loop pauses
						// meanwhile.
						if(player.run == true) yield return new WaitForSeconds(.4f);
						else yield return new WaitForSeconds(.05f);
						state = 1;
					} 
				}
			}
			
			// Reforming waits until the player leaves the area.
			if(state == 4 && manager.within == false) state = 2;
			
			//ON
			if(state == 0)
			{
				control.speed = .6f; 
				control.runtimeAnimatorController = idle;
			}
			
			//FALL
			if(state == 1) 
			{ 
				// Plays the burst sound once, when the controller first switches.
				if(control.runtimeAnimatorController != fall) 
				{
					audio.volume = .125f;
					audio.PlayOneShot(burstSound);
					
				}
				control.speed =  1; 
				control.runtimeAnimatorController = fall;
				
				// Sprite names mark the animation frames where the state advances.
				if(rend.sprite.name == "spr_cloudPlat_fall_strip6_1") state = 3;
			}
			//RISE
			if(state == 2) 
			{
				if(control.runtimeAnimatorController != rise) 
				{
					audio.volume = .125f;
					audio.PlayOneShot(reformSound);
					
				}
				control.speed = 1; 
				control.runtimeAnimatorController = rise;
				// Re-shows the sprite hidden on entering state 4.
				renderer.enabled = true;
				
				if(rend.sprite.name == "spr_cloudPlat_raise_strip6_5") state = 0;
			}
			
			//STATE 3
			if(state == 3) 
			{
				control.speed = 1;
				control.runtimeAnimatorController = fall;
				
				if(rend.sprite.name == "spr_cloudPlat_fall_strip6_4") 
				{
					
					state = 4;
					rend.enabled = false;
				}
			}
			yield return null; 
		}
	}
}
