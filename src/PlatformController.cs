/*
 * Drives a floating platform through state: 0 off, 1 turning on, 2 on loop, 3 turning off, which
 * returns to 0. States 1 and 3 move on when their clip reaches a named last frame.
 */
using UnityEngine;

[System.Serializable]
public class PlatformController : MonoBehaviour {
	private SpriteRenderer rend;
	private Animator control;
	public int state;
	
	public RuntimeAnimatorController turnON;
	public RuntimeAnimatorController turnOFF;
	public RuntimeAnimatorController ON;
	
	public Sprite OFF;
	
	public AudioClip onSound;
	public AudioClip offSound;

	public void Start () {
	rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	control = (Animator)GetComponent(typeof(Animator));
	control.speed = 0;
	control.enabled = false;
	rend.sprite = OFF;}

	public void Update () {
	if(state == 0){ 
	control.speed = 0;
	control.enabled = false;
	rend.sprite = OFF;}
	
	if(state == 1){
	
	// A disabled animator means this is the first frame of state 1, so the on sound plays once.
	if(!control.enabled){
	audio.volume = .5f;
	audio.PlayOneShot(onSound);}
	
	control.runtimeAnimatorController = turnON;
	control.speed = 1;
	control.enabled = true;
	
	if(rend.sprite.name == "spr_floatplat_turnOn_strip6_5")
	state = 2;}
	
	if(state == 2){
	control.runtimeAnimatorController = ON;
	control.speed = 1;
	control.enabled = true;}
	
	if(state == 3){
	
	// When state 3 is first entered from the on states, the controller is still something else, so
	// the off sound plays once. Stop first cuts any sound still playing.
	if(control.runtimeAnimatorController != turnOFF){
	audio.Stop();
	audio.volume = .5f;
	audio.PlayOneShot(offSound);
	}
	
	control.runtimeAnimatorController = turnOFF;
	control.speed = 1;
	control.enabled = true;
	
	if(rend.sprite.name == "spr_floatplat_turnOff_strip6_5")
	state = 0;
	}
	}
}
