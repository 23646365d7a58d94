using UnityEngine;

/// <summary>
/// Icon that walks the player to standPos and, once the player reports nextAction == -1, hands over
/// the pickup flags and destroys itself.
/// </summary>
public class PickupIcon : MonoBehaviour {
	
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

	public GameObject targetObject;
	
	public bool pickupNote, pickupUmbrella, pickupLog;

	public IconScaleToCamera scaler;
	
	public AudioClip hoverSound;
	
	private CircleCollider2D circle;
	public InputManager inputManager;
	
	public virtual void Awake () {
		// Looked up by name in Awake so every icon has the shared input state before any Start or
		// Update reads selectPos or action.
		inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
	}
	
	public virtual void Start () {
		 // Over() plays through the inherited audio property, which needs this AudioSource on the
		 // same object.
		 gameObject.AddComponent(typeof(AudioSource));
		
		scaler = (IconScaleToCamera)GetComponent("IconScaleToCamera");
		circle = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
		player = (Move)GameObject.Find("Player").GetComponent("Move");
		
		on = false;
	
		rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		
		// Icons start fully transparent and fade in only while IconSystem.on or while selected.
		rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0);
		
		wiggleSpeed = Random.Range(1f, 4f);
	}

	public virtual void Update () {		
		
		// The lerp factor is deltaTime*speed, so with speed 5 at 60 fps about 8% of the remaining
		// gap closes each frame; a factor above 1 overshoots.
		if(IconSystem.on){
				//OFFSCREEN
				transform.position = Vector2.Lerp(transform.position, target.position + (Vector3) offSet, Time.deltaTime*speed);
				//Move Towards It
				rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, Mathf.Lerp(rend.color.a, 1, Time.deltaTime * speed));
				//Fade In Color
		}else{
			// A selected icon stays out at its target even after IconSystem turns off, so the
			// player can still see what was chosen.
			if(!on){
				transform.position = Vector2.Lerp(transform.position, IconSystem.gameObject.transform.position, Time.deltaTime*speed);
				//Sit Still
				rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, Mathf.Lerp(rend.color.a, 0, Time.deltaTime * speed));
				//Fade Out Colr
			}else{
				transform.position = Vector2.Lerp(transform.position, target.position + (Vector3) offSet, Time.deltaTime*speed);
				//Move Towards It
				rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, Mathf.Lerp(rend.color.a, 1, Time.deltaTime * speed));
				//Fade In Color	
			}
		}
		
		// Only modes 0 and 1 leave the icon system enabled; while selected this is skipped so the
		// disable below is not undone.
		if(!on){										//if mode is correct
			if(player.mode != 0 && player.mode != 1)//if they can click on the icon
				IconSystem.disabled = true;				//disable
			else
				IconSystem.disabled = false;			//enable
		}
		
		
		if(on){	//SELECTED - when selected by player
			scaler.on = true;							//Enlarger
			player.targetObject = targetObject;			//give player the target
			// nextAction == -1 means the player finished the action; the flags are copied before
			// Destroy because this object is gone after this frame.
			if(player.nextAction == -1){				//if I'm done
				player.targetSet = false;				//give up Mr.President
				IconSystem.disabled = true;				//Disable
				on = false;								//Turn Off
				player.nextAction = 0;							//talk: NONE
				player.pickupNote = pickupNote;			//give player 
				player.pickupUmbrella = pickupUmbrella;	//give player 
				player.pickupLog = pickupLog;			//give player 
				Destroy(gameObject);					//KILL either the note or the umbrella
			}
			
			// nextAction 0 with on still true means the action was cleared elsewhere, so the walk
			// is stopped where the player stands.
			if(player.nextAction == 0){						//If I Walk
				player.targetPos.x = player.gameObject.transform.position.x;		//Stop at my current position
				on = false;							//Get Off 
			}
			
			// Skipped once the stop above let go, so that x holds.
			if(on) player.targetPos.x = standPos.position.x;	//Go where I need to be interacted with
			
			// Channels are eased one at a time toward 0.75, the selected tint; with factor 4 at 60
			// fps each moves about 7% of the gap per frame.
			rend.color = new Color(Mathf.Lerp(rend.color.r, .75f, Time.deltaTime * 4), rend.color.g, rend.color.b, rend.color.a);		//lighten to a dark gray color
			rend.color = new Color(rend.color.r, Mathf.Lerp(rend.color.g, .75f, Time.deltaTime * 4), rend.color.b, rend.color.a);		//lighten to a dark gray color
			rend.color = new Color(rend.color.r, rend.color.g, Mathf.Lerp(rend.color.b, .75f, Time.deltaTime * 4), rend.color.a);		//lighten to a dark gray color
						
			// Clicking anywhere outside the icon while selected cancels the walk and the queued
			// action.
			if(!over && Input.GetMouseButtonDown(0)){	//If I click off the button while I'm talking to the player
				player.targetSet = false;				//give up Mr.President
				on = false;								//Get Off 
				player.nextAction = 0;						//talk: NONE
			}
			
		}else{		//DESELECTED - when not selected by player
		
			if(!over){									//IF OFF
				scaler.on = false;						//shrink
				rend.color = new Color(Mathf.Lerp(rend.color.r, 1, Time.deltaTime * 4), rend.color.g, rend.color.b, rend.color.a);		//unblacken
				rend.color = new Color(rend.color.r, Mathf.Lerp(rend.color.g, 1, Time.deltaTime * 4), rend.color.b, rend.color.a);		//unblacken
				rend.color = new Color(rend.color.r, rend.color.g, Mathf.Lerp(rend.color.b, 1, Time.deltaTime * 4), rend.color.a);		//unblacken
			}
		}
		
		
		if(over){									//when mouse is over the button
			rend.color = new Color(Mathf.Lerp(rend.color.r, .75f, Time.deltaTime * 4), rend.color.g, rend.color.b, rend.color.a);		//lighten to a dark gray color
			rend.color = new Color(rend.color.r, Mathf.Lerp(rend.color.g, .75f, Time.deltaTime * 4), rend.color.b, rend.color.a);		//lighten to a dark gray color
			rend.color = new Color(rend.color.r, rend.color.g, Mathf.Lerp(rend.color.b, .75f, Time.deltaTime * 4), rend.color.a);		//lighten to a dark gray color
		}else{										
			if(!on){
				rend.color = new Color(Mathf.Lerp(rend.color.r, 1, Time.deltaTime * 4), rend.color.g, rend.color.b, rend.color.a);		//unblacken
				rend.color = new Color(rend.color.r, Mathf.Lerp(rend.color.g, 1, Time.deltaTime * 4), rend.color.b, rend.color.a);		//unblacken
				rend.color = new Color(rend.color.r, rend.color.g, Mathf.Lerp(rend.color.b, 1, Time.deltaTime * 4), rend.color.a);		//unblacken
			}
		}
		
		// Hover state is updated after the colour pass, so tint changes lag the pointer by one
		// frame.
		Over();
		Exit();
		Down();
	}
	
	public virtual void Over(){////HOW YOU SELECT    	/////////////////////////////////////////////////////////////////////////
		// selectPos is tested against the collider bounds, a square box around the circle, so
		// corners count as hits.
		if(circle.bounds.Contains(inputManager.selectPos)){	
			if(!over)
				if(rend.color.a > .1f){
					audio.volume = 0.05f;
					audio.PlayOneShot(hoverSound);
				}
			over = true;
			scaler.on = true;
		}
	}
	public virtual void Exit(){
		if(!circle.bounds.Contains(inputManager.selectPos)){
			over = false;
			if(!on)
				scaler.on = false;
		}
	}
	
	public virtual void Down(){							//////////////////////WHAT HAPPENS WHEN YOU CLICK		
		// Clicks count only while the icon system is shown and the pointer is already over this
		// icon.
		if(inputManager.action == 1 && IconSystem.on && over){
			player.targetSet = true;
			on = true;
			player.nextAction = action;
			player.targetObject = targetObject;
			player.targetPos.x = standPos.position.x;
		}
	}	

	
	public virtual void Main(){}
}
