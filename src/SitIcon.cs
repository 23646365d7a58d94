using UnityEngine;

/// <summary>
/// Icon that walks the player to standPos, then turns the player to face sitDiretion and swaps
/// between sit and stand sprites.
/// </summary>
public class SitIcon : MonoBehaviour {
	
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
	
	public Sprite sitSprite;
	public Sprite standSprite;
	
	public int sitDiretion;
	
	private CircleCollider2D circle;
	
	public IconScaleToCamera scaler;
	
	public AudioClip hoverSound;
	
	public InputManager inputManager;
	
	public virtual void Awake () {
		inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
	}
	
	public virtual void Start () {
				
		 gameObject.AddComponent(typeof(AudioSource));

		scaler = (IconScaleToCamera)GetComponent("IconScaleToCamera");
		circle = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
		player = (Move)GameObject.Find("Player").GetComponent("Move");
		
		on = false;
	
		rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		
		rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0);
		
		wiggleSpeed = Random.Range(1f, 4f);
	}

	public virtual void Update () {
		
		// While shutDown is set the collider is off; bounds of a disabled collider are empty, so
		// hover tests miss.
		if(IconSystem.shutDown)
			circle.enabled = false;
		else
			circle.enabled = true;
		
		if(IconSystem.on){
				//OFFSCREEN
				transform.position = Vector2.Lerp(transform.position, target.position + (Vector3) offSet, Time.deltaTime*speed);
				//Move Towards It
				rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, Mathf.Lerp(rend.color.a, 1, Time.deltaTime * speed));
				//Fade In Color
		}else{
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
		
		// Modes -3 and -5 disable the icon system; every other mode, including while selected,
		// enables it.
		if(player.mode == -3 || player.mode == -5){					//if mode is correct
				IconSystem.disabled = true;										//disable
		}else											
				IconSystem.disabled = false;			//enable
		
		// Mode -4 shows standSprite so the icon offers getting up while the player is in that
		// mode.
		if(player.mode == -4)
			rend.sprite = standSprite;
		else
			rend.sprite = sitSprite;
		
		if(on){	//SELECTED - when selected by player
			scaler.on = true;							//Enlarger
			
			if(player.nextAction == -1){				//if I'm done
				player.targetSet = false;				//give up Mr.President
				// The x scale sign mirrors the player, so sitDiretion should be 1 or -1; 0 would
				// collapse the sprite.
				player.transform.localScale = new Vector3(sitDiretion, player.transform.localScale.y, player.transform.localScale.z);		//Sitting Direction
				on = false;								//Turn Off
				player.nextAction = 0;					//talk: NONE
			}
			
			// Kept every selected frame so the player keeps walking to the seat until the action
			// completes.
			player.targetPos.x = standPos.position.x;	//Go where I need to be interacted with
			
			rend.color = new Color(Mathf.Lerp(rend.color.r, .75f, Time.deltaTime * 4), rend.color.g, rend.color.b, rend.color.a);		//lighten to a dark gray color
			rend.color = new Color(rend.color.r, Mathf.Lerp(rend.color.g, .75f, Time.deltaTime * 4), rend.color.b, rend.color.a);		//lighten to a dark gray color
			rend.color = new Color(rend.color.r, rend.color.g, Mathf.Lerp(rend.color.b, .75f, Time.deltaTime * 4), rend.color.a);		//lighten to a dark gray color
			
			// Clicking elsewhere cancels the sit and clears the queued action.
			if(!over && Input.GetMouseButtonDown(0)){	//If I click off the button while I'm talking to the player
				player.targetSet = false;				//give up Mr.President
				on = false;								//Get Off 
				player.nextAction = 0;					//talk: NONE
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
		
		Over();
		Exit();
		Down();
	}
	
	public virtual void Over(){////HOW YOU SELECT    	/////////////////////////////////////////////////////////////////////////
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
		// The chosen action is queued on the player, who reports -1 in nextAction when finished.
		if(inputManager.action == 1 && IconSystem.on && over){
			player.targetSet = true;
			on = true;
			player.nextAction = action;
			player.targetPos.x = standPos.position.x;
		}
	}	

	
	public virtual void Main(){}
}
