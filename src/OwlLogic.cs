/*
 * Turns an owl's head once, when the player is both right of and above target. State 1 plays the
 * turn animation with its sounds until the endFrame sprite appears. State 2 then holds the on
 * sprite with the animator off.
 */
using UnityEngine;

[System.Serializable]
public class OwlLogic : MonoBehaviour {
	
	private SpriteRenderer rend;
	private Animator control;
	public Move player;
	public Sprite off;
	public Sprite on;
	
	public RuntimeAnimatorController turn;
	
	public string endFrame;
	public int state;

	public Transform target;
	public bool allow;
	
	public bool allowSound;
	public AudioClip hootSound;
	public AudioClip neckSound;
	
	public void Start () {
	allow = true;
	state =0;
	rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	control = (Animator)GetComponent(typeof(Animator));
	player = (Move)(GameObject.Find("Player").GetComponent("Move"));
	}

	public void Update () {
	// The nested ifs require the player to be past target on both axes. Clearing allow keeps later
	// frames from restarting the turn.
	if(player.gameObject.transform.position.x > target.position.x)
	if(player.gameObject.transform.position.y > target.position.y)
	if(allow){
	allow = false;
	state = 1;}
	
	if(state == 0){
	rend.sprite = off;	
	control.speed = 0;
	control.enabled = false;}
	
	if(state == 1){
	
	// With allowSound set, the hoot plays once, on the first frame of the turn.
	if(allowSound && !control.enabled){
	audio.volume = .25f;
	audio.PlayOneShot(hootSound);}
	
	// The same first-frame check plays the neck sound once per turn, whether or not allowSound is
	// set.
	if(!control.enabled){
	audio.volume = .5f;
	audio.PlayOneShot(neckSound);}
	
	control.enabled = true;
	control.speed = .75f;

	if(rend.sprite.name == endFrame)
	state = 2;}
	
	if(state == 2){
	rend.sprite = on;	
	control.speed = 0;
	control.enabled = false;}
		}
}
