/*
 * Shows the off sprite with the animator stopped until run is set, then plays the on controller at
 * 0.75 speed. Stairs sets run as each stair rises.
 */
using UnityEngine;

[System.Serializable]
public class RockLight : MonoBehaviour {
	
	private SpriteRenderer rend;
	private Animator control;
	
	public Sprite off;
	public RuntimeAnimatorController on;
	
	public bool run;
	
	public void Start () {
	
	run = false;
		
	rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	control = (Animator)GetComponent(typeof(Animator));
	}

	public void Update () {
	if(!run){
	rend.sprite = off;
	control.speed = 0;
	control.enabled = false;}
	
	else{
	control.speed = .75f;
	control.enabled = true;
	control.runtimeAnimatorController = on;}
	}
	
}
