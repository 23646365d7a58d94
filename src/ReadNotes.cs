using UnityEngine;

/// <summary>
/// Icon that opens the collected note cards instead of moving the player.
/// </summary>
public class ReadNotes : MonoBehaviour {
	
	private SpriteRenderer rend;
	public IconSystem IconSystem;

	public Transform target;
	public float speed;	
	private float wiggleSpeed;
	private Vector2 offSet;
	private bool on;
	private bool over;
	
	private Move player;
	private NoteGUI cards;
	
	public IconScaleToCamera scaler;
	
	public AudioClip hoverSound;
	
	private CircleCollider2D circle;
	public InputManager inputManager;
	
	public virtual void Awake () {
		inputManager = (InputManager)GameObject.Find("InputManager").GetComponent("InputManager");
	}
	
	public virtual void Start () {
		 gameObject.AddComponent(typeof(AudioSource));
		
		scaler = (IconScaleToCamera)GetComponent("IconScaleToCamera");
		// Cards holds the NoteGUI whose count and show flag gate this icon.
		cards = (NoteGUI)(GameObject.Find("Cards").GetComponent("NoteGUI"));
		circle = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
		player = (Move)GameObject.Find("Player").GetComponent("Move");
		
		on = false;
	
		rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		
		rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0);
		
		wiggleSpeed = Random.Range(1f, 4f);
	}
	/// <summary>
	/// Runs in LateUpdate, unlike the other icons, so it sees card count and show changes made
	/// during Update this frame.
	/// </summary>
	public virtual void LateUpdate(){
	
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
		
		// With no cards collected, or while they are shown, the icon system is disabled, and this
		// runs every frame so it overrides other settings.
		if(cards.cards > 0 && !cards.show)
				IconSystem.disabled = false;			//enable
		else			
				IconSystem.disabled = true;				//disable
		
		
		// Selection lasts a single frame: the cards are shown and the icon drops back off straight
		// away.
		if(on){	//SELECTED - when selected by player
			on = false;
			IconSystem.disabled = true;
			cards.show = true;
			rend.color = new Color(Mathf.Lerp(rend.color.r, .75f, Time.deltaTime * 4), rend.color.g, rend.color.b, rend.color.a);		//lighten to a dark gray color
			rend.color = new Color(rend.color.r, Mathf.Lerp(rend.color.g, .75f, Time.deltaTime * 4), rend.color.b, rend.color.a);		//lighten to a dark gray color
			rend.color = new Color(rend.color.r, rend.color.g, Mathf.Lerp(rend.color.b, .75f, Time.deltaTime * 4), rend.color.a);		//lighten to a dark gray color
		}else{		//DESELECTED - when not selected by player
		
			// Re-enable only after the card view is closed and there is something to read.
			if(!cards.show && cards.cards > 0)
				IconSystem.disabled = false;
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
		// Same click rule as the other icons, but the cards are shown at once rather than after
		// the player arrives.
		if(inputManager.action == 1 && IconSystem.on && over){
			player.targetSet = true;
			cards.show = true;
			on = true;
		}
	}	
	
	public virtual void Main(){}
}
