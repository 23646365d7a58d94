/*
 * Plays a timed intro and then lets the player start. Awake hides the cursor unless skip is set,
 * and it mutes startFire. Start then either makes cover opaque and textBox transparent and
 * launches the Intro coroutine, or, when skipping, clears cover and opens the start gate at once.
 * Intro fades sundaeLogo in and out and shows three credit lines in textBox one after another. It
 * then fades cover away and opens the gate by setting allowStart, showing the cursor and clearing
 * quiter.lockQuit. Update ramps startFire up, and on the first accepted click it hands control to
 * cam and icon and fades logoRend and clickRend out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IntroSequence : MonoBehaviour {
	
	
	public InputManager inputManager;
	
	public Follow cam;
	public IconSystem icon;
	
	public bool allow;
	
	public AudioSource startFire;
	
	public SpriteRenderer logoRend;
	public SpriteRenderer clickRend;
	
	public bool allowStart;
	
	public SpriteRenderer sundaeLogo;
	
	public SpriteRenderer cover;
	
	public TextMesh textBox;
	
	public bool skip;
	
	public AudioClip introMusic;
	
	public Quit quiter;
	
	void Awake(){
		inputManager = (InputManager) GameObject.Find("InputManager").GetComponent("InputManager");
		if(!skip) Screen.showCursor = false;
		startFire.volume = 0f;
	}
	
	void Start () {
		allow = true;
		
		
		if(!skip){
		allowStart = false;
		
		Color col = cover.color;
		col.a = 1;
		cover.color = col;
		
		col = textBox.color;
		col.a = 0f;
		textBox.color = col;
		
		StartCoroutine(Intro());
		} else {
			Color col = cover.color;
		col.a = 0f;
		cover.color = col;
				allowStart = true;
			}
	}
	
	/// <summary>
	/// Each fade below steps alpha with MoveTowards by Time.deltaTime / 2, which is 0.5 per second,
	/// so a full fade between 0 and 1 takes two seconds at any frame rate. At 60 fps that is about
	/// 120 frames of roughly 0.0083 each. The loops test alpha for exact equality, which ends them
	/// because MoveTowards lands exactly on its target.
	/// </summary>
	IEnumerator Intro () {
		audio.volume = 0.5f;
		audio.clip = introMusic;
		audio.Play();
		yield return new WaitForSeconds(2f);
		
		while(sundaeLogo.color.a != 1){
		Color newColor = sundaeLogo.color;
		newColor.a = Mathf.MoveTowards(sundaeLogo.color.a, 1, Time.deltaTime / 2);
		sundaeLogo.color = newColor;
		
		yield return null;
				
		}
		yield return new WaitForSeconds(1.75f);
		
		while(sundaeLogo.color.a != 0){
		Color newColor = sundaeLogo.color;
		newColor.a = Mathf.MoveTowards(sundaeLogo.color.a, 0, Time.deltaTime / 2);
		sundaeLogo.color = newColor;
		
		yield return null;
				
		}
		yield return new WaitForSeconds(1);
		
		textBox.text = "A Game By";
		
		while(textBox.color.a != 1){
		Color newColor = textBox.color;
		newColor.a = Mathf.MoveTowards(textBox.color.a, 1, Time.deltaTime / 2);
		textBox.color = newColor;
		
		yield return null;
				
		}
		yield return new WaitForSeconds(0.75f);
		
		while(textBox.color.a != 0){
		Color newColor = textBox.color;
		newColor.a = Mathf.MoveTowards(textBox.color.a, 0, Time.deltaTime / 2);
		textBox.color = newColor;
		
		yield return null;
				
		}
		yield return new WaitForSeconds(0.25f);
		yield return new WaitForSeconds(1f);
		
		textBox.text = "Alex Doe\nDesign & Programming";
		
		while(textBox.color.a != 1){
		Color newColor = textBox.color;
		newColor.a = Mathf.MoveTowards(textBox.color.a, 1, Time.deltaTime / 2);
		textBox.color = newColor;
		
		yield return null;
				
		}
		yield return new WaitForSeconds(1.25f);
		
		while(textBox.color.a != 0){
		Color newColor = textBox.color;
		newColor.a = Mathf.MoveTowards(textBox.color.a, 0, Time.deltaTime / 2);
		textBox.color = newColor;
		
		yield return null;
				
		}
		yield return new WaitForSeconds(0.25f);
		
		textBox.text = "Sam Roe\nArt";
		
		while(textBox.color.a != 1){
		Color newColor = textBox.color;
		newColor.a = Mathf.MoveTowards(textBox.color.a, 1, Time.deltaTime / 2);
		textBox.color = newColor;
		
		yield return null;
				
		}
		yield return new WaitForSeconds(1.25f);
		
		while(textBox.color.a != 0){
		Color newColor = textBox.color;
		newColor.a = Mathf.MoveTowards(textBox.color.a, 0, Time.deltaTime / 2);
		textBox.color = newColor;
		
		yield return null;
				
		}
		yield return new WaitForSeconds(0.25f);
		
		textBox.text = "Kim Poe\nMusic and Sound Design";
		
		while(textBox.color.a != 1){
		Color newColor = textBox.color;
		newColor.a = Mathf.MoveTowards(textBox.color.a, 1, Time.deltaTime / 2);
		textBox.color = newColor;
		
		yield return null;
				
		}
		yield return new WaitForSeconds(1.25f);
		
		while(textBox.color.a != 0){
		Color newColor = textBox.color;
		newColor.a = Mathf.MoveTowards(textBox.color.a, 0, Time.deltaTime / 2);
		textBox.color = newColor;
		
		yield return null;
				
		}
		
		yield return new WaitForSeconds(1f);
		
		while(cover.color.a != 0){
		Color newColor = cover.color;
		newColor.a = Mathf.MoveTowards(cover.color.a, 0, Time.deltaTime / 2);
		cover.color = newColor;
		
		yield return null;
				
		}
		Screen.showCursor = true;
		allowStart = true;
		quiter.lockQuit = false;
	}
	
	
	
	
	void Update () {
		
		// This runs every frame from the start, so startFire climbs from 0 to 0.1 at 0.25 per
		// second and reaches 0.1 after 0.4 seconds.
		startFire.volume = Mathf.MoveTowards(startFire.volume, 0.1f, Time.deltaTime / 4);
		
		// Both gates are needed: allowStart ignores clicks until the intro is over, and clearing
		// allow makes this hand-off run only once.
		if(inputManager.action == 1 && allow && allowStart){
			cam.zoom = 150;
			cam.targetOffSet.x = 0;
			cam.offSpeed = 1;
			icon.engineYield = false;
			allow = false;
		}
		
		if(!allow){
			
			Color newCol = logoRend.color;
			// Lerp with t = Time.deltaTime removes about that fraction of the alpha each frame,
			// which gives an exponential fade. At 60 fps alpha keeps roughly 98.3% per frame and
			// about 37% after one second, so it approaches zero instead of reaching it at a fixed
			// time.
			newCol.a = Mathf.Lerp(logoRend.color.a, 0f, Time.deltaTime*1);
			logoRend.color = newCol;
			
			newCol = clickRend.color;
			newCol.a = Mathf.Lerp(clickRend.color.a, 0f, Time.deltaTime*1);
			clickRend.color = newCol;
		}
	}
}
