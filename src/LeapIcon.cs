/*
 * Drives a leap icon that shows and hides with its IconSystem and, once clicked, sends the player
 * to a take-off point and then hands over a leap. Down records leap speeds and a walk target on
 * the shared Move. Update keeps that target current from the player's side of midLeapPoint and,
 * when Move reports nextAction -1, passes the mid point, landing point and leapState that Move
 * uses for the jump. oneWay fixes take-off at leapLandPoint1 and landing at leapLandPoint2.
 */
using System;
using UnityEngine;

[Serializable]
public class LeapIcon : MonoBehaviour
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
	
	public GameObject targetObject  ;
	public Transform midLeapPoint ;
	public Transform leapLandPoint1 ;
	public Transform leapLandPoint2 ;
	public float yLeapSpeed ;
	public float xLeapSpeed ;
	
	public bool oneWay ;
	
	/// <summary>
	/// Same CircleCollider2D as circle, since both come from GetComponent in Start; Update enables
	/// it only while the icon is shown or chosen.
	/// </summary>
	public CircleCollider2D clickable ;
	
	public void Awake(){
		inputManager = GameObject.Find("InputManager").GetComponent("InputManager") as InputManager;
	}
	
	public IconScaleToCamera scaler;
	
	CircleCollider2D circle ;
	
	public InputManager inputManager ;
	public AudioClip hoverSound ;
	
	/// <summary>
	/// The AudioSource is needed for Over's hover sound; alpha starts at 0 so the icon begins
	/// hidden.
	/// </summary>
	public void Start () {
		gameObject.AddComponent(typeof(AudioSource));
		
		scaler = GetComponent("IconScaleToCamera") as IconScaleToCamera;
		
		clickable = GetComponent(typeof(CircleCollider2D)) as CircleCollider2D ;
		circle = GetComponent(typeof(CircleCollider2D)) as CircleCollider2D ;
		
		player = GameObject.Find("Player").GetComponent("Move") as Move;
		on = false;
		
		rend = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		
		rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,0);
		
		wiggleSpeed = UnityEngine.Random.Range(1f,4f);
		// Moves the three leap Transforms themselves up 48 units, e.g. a point placed at y 10 sits
		// at y 58 at run time.
		midLeapPoint.position = new Vector3(midLeapPoint.position.x , midLeapPoint.position.y+48 , midLeapPoint.position.z) ;
		leapLandPoint1.position = new Vector3(leapLandPoint1.position.x , leapLandPoint1.position.y+48 , leapLandPoint1.position.z) ;
		leapLandPoint2.position = new Vector3(leapLandPoint2.position.x , leapLandPoint2.position.y+48 , leapLandPoint2.position.z) ;
	}
	
	   
	public void Update () {
		// Visibility and clickability follow the IconSystem, or stay on while this icon is chosen.
		if(this.IconSystem.on){
			transform.position = Vector2.Lerp(transform.position , target.position+(Vector3)offSet , Time.deltaTime*speed);
			rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,Mathf.Lerp(rend.color.a , 1 , Time.deltaTime*speed));
			clickable.enabled = true;
		}
		else if(!on)
		{
			transform.position = Vector2.Lerp(transform.position , IconSystem.gameObject.transform.position , Time.deltaTime*speed);
			rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,Mathf.Lerp(rend.color.a , 0 , Time.deltaTime*speed));
			clickable.enabled = false;
		}
		else{
			transform.position = Vector2.Lerp(transform.position , target.position+(Vector3)offSet , Time.deltaTime*speed);
			rend.color = new Color(rend.color.r,rend.color.g,rend.color.b,Mathf.Lerp(rend.color.a , 1 , Time.deltaTime*speed));
			clickable.enabled = true;
		}
		
		if(on){
			// Speeds are pushed every frame while chosen so Move has them when the leap begins.
			player.xLeapSpeed = xLeapSpeed ;
			player.yLeapSpeed = yLeapSpeed ;
			scaler.on = true;
			// The walk target is the take-off point on the player's side: with midLeapPoint x 0
			// and player x 3 the player heads for leapLandPoint1; at x -3 or exactly 0, for
			// leapLandPoint2.
			if(player.gameObject.transform.position.x > midLeapPoint.position.x){
				player.targetPos.x = leapLandPoint1.position.x;
			}
			else{
				player.targetPos.x = leapLandPoint2.position.x;
			}
			
			if(oneWay)
				player.targetPos.x = leapLandPoint1.position.x;
			// At nextAction -1 the leap goes to Move: from past midLeapPoint it gets leapState -1
			// and lands on leapLandPoint2, otherwise leapState 1 and leapLandPoint1, so the player
			// lands on the point it did not take off from.
			if(player.nextAction == -1){
				player.targetSet = false;
				player.midLeapPoint = midLeapPoint ;
				
				if(player.gameObject.transform.position.x > midLeapPoint.position.x){
					player.leapState = -1;
					player.leapLandPoint = leapLandPoint2 ;
				}
				else{
					player.leapState = 1;
					player.leapLandPoint = leapLandPoint1 ;
				}
				
				// oneWay always lands on leapLandPoint2 but leaves leapState as chosen by side.
				if(oneWay)
					player.leapLandPoint = leapLandPoint2;
				on = false;
				player.nextAction = 0;
			}
			// nextAction 0 (reset just above, or by a click elsewhere) stops the player at its
			// current x.
			if(player.nextAction == 0){
				player.targetPos.x = player.gameObject.transform.position.x;
				on = false;
			}
				
			// Greys a chosen icon toward 0.75; a click off the icon then cancels the leap.
			Color tint = rend.color ;
			tint.r = Mathf.Lerp(rend.color.r , 0.75f , Time.deltaTime*4);
			rend.color = tint ;
			
			tint = rend.color ;
			tint.g = Mathf.Lerp(rend.color.g , 0.75f , Time.deltaTime*4);
			rend.color = tint ;
			
			tint = rend.color ;
			tint.b = Mathf.Lerp(rend.color.b , 0.75f , Time.deltaTime*4);
			rend.color = tint ;
			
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
		
		// Hover greys, and white is eased only when neither hovered nor chosen, so the two blocks
		// never pull against each other.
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
		
		// Only player modes 0 and 1 keep the IconSystem enabled.
		if(player.mode == 0||player.mode == 1)
			this.IconSystem.disabled = false ;
		else
			this.IconSystem.disabled = true ;
		// Input runs after the state logic, so a click taken in Down is acted on in the next
		// frame.
		Over();
		Exit();
		Down();
	}
	
	/// <summary>
	/// The hover sound plays once on entry, and only while alpha is above 0.1.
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
			if(!on)
				scaler.on = false ;
		}
	}
	
	
	/// <summary>
	/// Uses the same side choice as Update, folded with oneWay, so the walk target is correct from
	/// the click frame on.
	/// </summary>
	public void Down(){
		if(inputManager.action == 1 && this.IconSystem.on){
			if(over)
			{
				player.targetSet = true;
				on = true;
				player.nextAction = action ;
				player.xLeapSpeed = xLeapSpeed ;
				player.yLeapSpeed = yLeapSpeed ;
				if(player.gameObject.transform.position.x > midLeapPoint.position.x || oneWay)
					player.targetPos.x = leapLandPoint1.position.x;
				else
					player.targetPos.x = leapLandPoint2.position.x;
			}
		}
	}
	
}
