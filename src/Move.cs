/*
 * Moves a character along x toward clicked points, driven by an integer mode state machine. Update
 * reads the select position and click state from InputManager, then runs Walk in modes 0 and 1,
 * Leap in mode 3 and Climb in mode 4; other mode values get no movement here. Walk retargets on
 * clicks and counts them, and the DoubleClick coroutine clears the count after 0.25 seconds, so a
 * fast second click can switch on running. On arrival Walk calls ActionCheck to turn a queued
 * nextAction into a mode, and CheckReset then clamps x between the wall bounds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Move : MonoBehaviour {
	public NoteGUI cards;
	

	private Vector2 mousePos;
	private int clickCount;
	
	

	public float speed;

	public bool fall;
	public Animate display;
	public Vector2 wall;
	public bool umbrella;
	public bool run;
	
	public int lastMode;
	public int mode;
	/*
	  0 = walking
	  1 = walking to an action
	  3 = leap 4 = climb
	*/
	
	public int nextAction;
	
	public Vector2 targetPos;
	public GameObject targetObject;
	public GameObject activeWall;
	
	public int leapState;
	public Transform midLeapPoint;
	public Transform leapLandPoint;
	public float yLeapSpeed;
	public float xLeapSpeed;

	public Vector2 ZipPos;
	private Camera cam;
	public Transform climbGrabPos;
	public int climbLook;
	
	public bool targetSet;
	
	private bool holdWalk;
	
	public bool hasUmbrella;
	public Vector2 respawnPoint;
	public Transform left;
	public Transform right;
	public int logs;
	
	public bool pickupNote;
	
	public bool pickupUmbrella;
	
	public bool pickupLog;
	
	public float targetSpeed;
	
	public AudioClip clickSound;
	
	public IntroSequence intro;
	public InputManager inputManager;

	void Awake () {
		inputManager = (InputManager) GameObject.Find("InputManager").GetComponent("InputManager");
		
	}
	
	void Start () {
		targetSpeed = 125f;
		pickupNote = false;
		cards = (NoteGUI) GameObject.Find ("Cards").GetComponent("NoteGUI");
		targetPos = transform.position;
		cam = (Camera) GameObject.Find ("Main Camera").GetComponent(typeof(Camera));
		nextAction = 0;
		StartCoroutine(DoubleClick());
	}
	
	void Update () {
		
		mousePos = inputManager.selectPos;
		if(inputManager.action == 1 && intro.allowStart){
			audio.volume = 0.175f;
			audio.PlayOneShot(clickSound);
		}
		
		if(mode == -10){
			run = false;
			nextAction = 0;
		}
		
		if(mode == -4 && nextAction == -5){
			nextAction = -1;
			if(mode == 0 || mode == 1) mode = -3;
			else mode = -5;
		}
		
		if(mode == 0 || mode == 1)Walk();
		if(mode == 3){
			Leap();
			// This widens the x bounds to 1000 units on either side of the current x. CheckReset
			// reads wall.x as the left limit and wall.y as the right, so it does not snap the
			// character back when walking resumes.
			wall.x = transform.position.x - 1000;
			wall.y = transform.position.x + 1000; 
		}
		if(mode == 4) Climb();
		
	}
	
	
	void Walk () {
		
		if(umbrella) {
			Vector3 rightPos = right.localPosition;
			rightPos.x = 33;
			right.localPosition = rightPos;
		}
		
		// Walking moves at 125 units per second, the value set in Start, and running moves at 200.
		if(run) speed = targetSpeed + 75;
		else speed = targetSpeed;
		
		if(umbrella && !hasUmbrella){
			lastMode = mode;
			mode = -2;
		}
		
		if(inputManager.action2 == 1){
			lastMode = mode;
			if(run) run = false;
			
			if(umbrella) mode = -2;
			else if(hasUmbrella) mode = -1;
		}
		
		if(inputManager.action == 1) {
			if(mode == 0) mode = 1;
			clickCount++;
			targetPos = mousePos;
				
				
				Vector3 scale = transform.localScale;
				if(targetPos.x <= transform.position.x)
				scale.x = -1;
				else scale.x = 1;
				transform.localScale = scale;
		} 
			
		
		if(inputManager.action == 2 && mode == 1 && !targetSet){
		holdWalk = true;
			targetPos = mousePos;
				
				
				Vector3 scale = transform.localScale;
				if(targetPos.x <= transform.position.x)
				scale.x = -1;
				else scale.x = 1;
				transform.localScale = scale;
		}
		
		if(holdWalk == true && inputManager.action == 0) holdWalk = false;
		 
		// The first click sets clickCount to 1, and the coroutine then waits 0.25 seconds before
		// zeroing it. A second click inside that window brings the count to 2 here, which turns on
		// running when cards.ability is at least 4.
		if(clickCount > 1){
			clickCount = 0;
			if(cards.ability >= 4) {
					run = true;
				}
			}
		
		Vector3 pos = transform.position;
		pos.x = Mathf.MoveTowards(transform.position.x, targetPos.x, Time.deltaTime * speed);
		transform.position = pos;
		
		// MoveTowards lands exactly on the target, so this equality detects arrival. x is then
		// rounded and copied into targetPos.x; for example, a target of 100.4 leaves the character
		// at 100. Because the two values stay equal, ActionCheck runs on every frame the character
		// stands still.
		if(transform.position.x == targetPos.x){
			pos = transform.position;
			pos.x = Mathf.RoundToInt(transform.position.x);
			transform.position = pos;
			targetPos.x = transform.position.x;
			run = false;
			if (mode == 1) mode = 0;

			ActionCheck();
		}
		CheckReset();
	}
	
	/// <summary>
	/// Turns a queued nextAction into a mode and sets nextAction to -1, so only one branch fires
	/// and an idle character does not trigger it again. Actions 2 to 5 become modes 3 to 6 and
	/// detour through mode -2 with lastMode set to the destination when umbrella is true. Actions 1
	/// and 6 give modes 2 and 7 directly.
	/// </summary>
	void ActionCheck(){
		if(nextAction == -5){
			nextAction = -1;
			if (mode == 0 || mode == 1){
				if(umbrella) {
					lastMode = -3;
					mode = -2;
				} else mode = -3;
			} else mode = -5;
		}
		if(nextAction == 1){
			nextAction = -1;
			mode = 2;
		}
		if(nextAction == 2){
			nextAction = -1;
			if(umbrella) {
				lastMode = 3;
				mode = -2;
			} else mode = 3;
		}
		if(nextAction == 3){
			nextAction = -1;
			Vector3 scale = transform.localScale;
			scale.x = climbLook;
			transform.localScale = scale;
			if(umbrella) {
				lastMode = 4;
				mode = -2;
			} else mode = 4;
			scale = transform.localScale;
			scale.x = climbLook;
			transform.localScale = scale;
		}
		if(nextAction == 4){
			nextAction = -1;
			if(umbrella) {
				lastMode = 5;
				mode = -2;
			} else mode = 5;
			
		}
		if(nextAction == 5){
			nextAction = -1;
			if(umbrella) {
				lastMode = 6;
				mode = -2;
			} else mode = 6;
		}
		if(nextAction == 6){
			nextAction = -1;
			mode = 7;
		}
	}
	
	void ResetTarget () {
		targetPos.x = transform.position.x;
	}
	
	IEnumerator DoubleClick () {
		for(;;){
			if(clickCount > 0){
				yield return new WaitForSeconds(0.25f);
				clickCount = 0;
			}
			yield return null;
		}
	}
	
	void Leap(){
		if(leapLandPoint){
			Vector3 pos = transform.position;
			pos.x = Mathf.MoveTowards(transform.position.x, leapLandPoint.position.x, Time.deltaTime * xLeapSpeed);
			transform.position = pos;
		}
		
		// leapState chooses the side. For -1 the character rises toward midLeapPoint while it is
		// right of that point, then drops to leapLandPoint's height. For 1 the same happens
		// mirrored, rising while left of the midpoint.
		if(leapState == -1) {
		Vector3 pos = transform.position;
		if(transform.position.x > midLeapPoint.position.x)
		pos.y = Mathf.MoveTowards(transform.position.y, midLeapPoint.position.y, Time.deltaTime * yLeapSpeed);
		else pos.y = Mathf.MoveTowards(transform.position.y, leapLandPoint.position.y, Time.deltaTime * yLeapSpeed);
		transform.position = pos;
		}
		
		if(leapState == 1) {
		Vector3 pos = transform.position;
		if(transform.position.x < midLeapPoint.position.x)
		pos.y = Mathf.MoveTowards(transform.position.y, midLeapPoint.position.y, Time.deltaTime * yLeapSpeed);
		else pos.y = Mathf.MoveTowards(transform.position.y, leapLandPoint.position.y, Time.deltaTime * yLeapSpeed);
		transform.position = pos;
		}
		
	}

	void Climb(){
		Vector3 scale = transform.localScale;
		scale.x = climbLook;
		transform.localScale = scale;
		// Until display.climbState reaches 2, the character is pulled at 200 units per second
		// toward a point 15 below the grab point and 10 short of it on the facing side. Assigning
		// the Vector2 result to the position sets z to 0.
		if(display.climbState < 2)
			if(climbLook == 1)transform.position = Vector2.MoveTowards(transform.position, new Vector2(climbGrabPos.position.x-10, climbGrabPos.position.y-15), Time.deltaTime*200);
				else transform.position = Vector2.MoveTowards(transform.position, new Vector2(climbGrabPos.position.x+10, climbGrabPos.position.y-15), Time.deltaTime*200);
				
	}
		
	
	void CheckReset () {
			if(transform.position.x < wall.x) {
			Vector3 pos = transform.position;
			pos.x = wall.x;
			transform.position = pos;
			// Only a walk whose target lies past the bound is cancelled. For example, with wall.x
			// at -200 and a target at -300, the character stops at -200 and drops to mode 0.
			if(mode == 1 && targetPos.x < wall.x){
		ResetTarget();
		run = false;
				nextAction = 0;
				mode = 0;
		}
			}
			
			if(transform.position.x > wall.y){
			Vector3 pos = transform.position;
			pos.x = wall.y;
			transform.position = pos;
			
			if(mode == 1 && targetPos.x > wall.y){
			ResetTarget();
			run = false;
				nextAction = 0;
				mode = 0;
		}
			}
		}
	
	
}
