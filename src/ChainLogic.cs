/*
 * Plays the pull animation after ON is received, sends ON to target once when a given pull frame
 * shows, and falls back to idle on a later frame.
 */
using UnityEngine;


[System.Serializable]
public class ChainLogic : MonoBehaviour 
{
    private SpriteRenderer rend;

	private Animator control;
	
	
	public RuntimeAnimatorController idle;
	
	public RuntimeAnimatorController pull;
	
	private int state;
	
	public GameObject target;
	
	private int secondState;
	
	public virtual void Start ()
	{
		secondState = 0;
		state = 0;
		rend = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		control = GetComponent(typeof(Animator)) as Animator;
	}
	
	public virtual void Update ()
	{
		if(state == 0) 
		{
			secondState = 0;
			control.speed = .35f;
			control.runtimeAnimatorController = idle;
		}
		
		if(state == 1) 
		{
			control.speed = .8f;
			control.runtimeAnimatorController = pull;
			
			// secondState stops this frame, which is seen over several Updates, from sending ON
			// more than once per pull; state 0 clears it again.
			if(rend.sprite.name == "spr_chain1_pull_strip4_0" && secondState == 0) 
			{
				target.SendMessage("ON");
				secondState = 1;
			}
			
			if(rend.sprite.name == "spr_chain1_pull_strip4_3") state = 0;
		}
		
		
		
	}
	
	public virtual void ON()
	{
		state = 1;
	}
}
