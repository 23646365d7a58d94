/*
 * Runs a fire pit through animState: 0 unlit, 1 stacking logs, 2 ready to light, 3 lighting, 4
 * burning. ON steps the state from 0 to 1 and from 2 to 3. Update plays each stage's animation and
 * moves on when a named sprite frame shows. Within state 3, fireState switches from the
 * start-flame clip to the looping flame.
 */
using UnityEngine;

[System.Serializable]
public class FirePit : MonoBehaviour {
	private SpriteRenderer rend;
	private Animator control;
	
	public Sprite off;
	public RuntimeAnimatorController pile;
	public RuntimeAnimatorController startFlame;
	public RuntimeAnimatorController flame;
	
	public int animState;
	public bool lit;
	
	public IconSystem lightIcon;
	public Logs logs;
	public Transform wall;
	
	public GameObject stairActions;
	
	public int pileNum;
	
	public AudioClip logSound1;
	public AudioClip logSound2;
	public AudioClip logSound3;
	
	public int fireState;
	public AudioClip engulfSound;
	
	public void Start () {
		fireState = 0;
		pileNum = 0;
		lit = false;
		animState = 0;
		rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		control = (Animator)GetComponent(typeof(Animator));
	}
	
	public void Update () {
	if(animState == 0){
	control.speed = 0;
	control.enabled = false;
	rend.sprite = off;
	}
	
	if(animState == 1){
	logs.show = false;
	control.speed = .5f;
	control.enabled = true;
	control.runtimeAnimatorController = pile;
	
	audio.volume = .5f;
	
	// pileNum makes each log sound play once, in order, as the pile animation reaches frames 1, 2
	// and 3.
	if(rend.sprite.name == "FirePit_strip4_1" && pileNum == 0){
	pileNum = 1; 
	
	audio.PlayOneShot(logSound1);}
	
	if(rend.sprite.name == "FirePit_strip4_2" && pileNum == 1){
	pileNum = 2; 
	
	audio.PlayOneShot(logSound2);}
	
	if(rend.sprite.name == "FirePit_strip4_3" && pileNum == 2){
	pileNum = 3; 
	
	audio.PlayOneShot(logSound3);}
	
	// The third frame ends stacking: the animator is frozen there so the sprite holds, and
	// lighting becomes possible in state 2.
	if(rend.sprite.name == "FirePit_strip4_3"){
	control.speed = 0;
	control.enabled = false;
	animState = 2;
	}}
	
	if(animState == 2){
	lightIcon.disabled = false;}
	
	if(animState == 3){
	
	if(fireState == 0){
	
		// The engulf sound plays only on the frame the animator is still disabled from state 2.
		if(!control.enabled){
	
		audio.volume = .25f;
		audio.pitch = 1.5f;
		audio.PlayOneShot(engulfSound);}
	
	control.speed = 1f;
	control.enabled = true;
	control.runtimeAnimatorController = startFlame;
	
	if(rend.sprite.name == "Firepit_light_strip7_6")
	fireState = 1;}
	
	// Runs once: it sets lit, which Stairs reads, and opens stairActions. It then moves to
	// animState 4, where no branch of Update matches.
	if(fireState == 1){
	
	stairActions.active = true;
	lightIcon.disabled = true;
	control.speed = .5f;
	control.enabled = true;
	control.runtimeAnimatorController = flame;
	lit = true; 
	
	Vector3 wallPos = wall.position;
	wallPos.x = 8735;
	wall.position = wallPos;
	
	animState = 4;}}
	}
	
	public void ON () {
	
	if(animState == 0)
	animState = 1;
	
	if(animState == 2)
	animState = 3;
	}
	
}
