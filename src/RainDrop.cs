/*
 * Works as a pooled rain drop whose state is held in its object name. While named
 * RainDrop[Available] it hides and uses the idle controller. Under any other name it shows and
 * plays the drop controller, then renames itself back to RainDrop[Available] once its renderer
 * shows the sprite named below.
 */
using UnityEngine;

[System.Serializable]
public class RainDrop : MonoBehaviour {
	
	private SpriteRenderer rend;
	private Animator control;
	
	public Sprite waitFrame;
	public RuntimeAnimatorController idle;
	public RuntimeAnimatorController drop;
	
	public bool allow;
	
	void Start () {
		rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		control = (Animator)GetComponent(typeof(Animator));
	
	}
	
	void Update () {
		if(gameObject.transform.name == "RainDrop[Available]"){
			rend.enabled = false;
			control.runtimeAnimatorController = idle;
		} else {
			rend.enabled = true;
			control.enabled = true;
			control.speed = 1f;
			control.runtimeAnimatorController = drop;
			
			if (rend.sprite.name == "spr_rainsplatter_strip3_2")
			gameObject.transform.name = "RainDrop[Available]";
		}
	}
}
