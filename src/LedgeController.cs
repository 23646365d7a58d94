/*
 * Shows a ledge intact in state 0. State 1 plays the crumble animation until its named frame
 * appears, then state 2 freezes the animator on the broken sprite.
 */
using UnityEngine;

[System.Serializable]
public class LedgeController : MonoBehaviour {
	private SpriteRenderer rend;
	private Animator control;
	
	public int state;
	public RuntimeAnimatorController fall;
	
	public Sprite ON;
	public Sprite OFF;
	
	public void Start () {
	rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	control = (Animator)GetComponent(typeof(Animator));
	// Start freezes the animator so it can't overwrite the static sprite.
	control.speed = 0;
	control.enabled = false;
	rend.sprite = ON;}

	public void Update () {
	if(state == 0){ 
	control.speed = 0;
	control.enabled = false;
	rend.sprite = ON;}
	
	if(state == 1){
	
	control.runtimeAnimatorController = fall;
	control.speed = 1;
	control.enabled = true;

	
	if(rend.sprite.name == "spr_ledgecrumble_strip16_15")
	state = 2;
	}
	
	if(state == 2){
	control.speed = 0;
	control.enabled = false;
	rend.sprite = OFF;}
	}
	
}
