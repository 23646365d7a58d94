/*
 * Decides each frame whether a group of icons is active: the pointer must be within
 * inputManager.actionDist of this object and every gate must pass. Icons read on and write
 * disabled and shutDown back into it.
 */
using System;
using UnityEngine;

[Serializable]
public class IconSystem : MonoBehaviour
{
	Move player ;
	NoteGUI cards ;
	public Vector2 mousePos ;
	
	public bool disabled ;
	public bool on;
	
	public float distance ;
	Camera cam ;
	
	public Transform Upper , Lower;
	
	public bool region ;
	
	public bool shutDown ;
	
	public bool requireAbility ;
	public int abilityNum ;
	
	public bool ability ;
	NoteGUI manager ;
	
	public bool requireMode ;
	public int mode ;
	
	public bool modeAllow ;
	
	public bool radiusCheck ;
	public float radius ;
	
	bool radiusAllow ;
	
	public void Awake() {
		inputManager = GameObject.Find("InputManager").GetComponent("InputManager") as InputManager;
	}
	
	public void Start () {
		cards = GameObject.Find("Cards").GetComponent("NoteGUI") as NoteGUI;
		cam = GameObject.Find("Main Camera").GetComponent(typeof(Camera)) as Camera ;
		player = GameObject.Find("Player").GetComponent("Move") as Move ;
		manager = GameObject.Find("Cards").GetComponent("NoteGUI") as NoteGUI ;
	}
	
	public bool engineYield ;
	public Quit quit ;
	public void Update () {
		// With radiusCheck off the player's distance is ignored; otherwise it must be strictly
		// under radius.
		if(radiusCheck)
			if(Vector2.Distance(transform.position , player.gameObject.transform.position) < radius)
				radiusAllow = true;
			else
				radiusAllow = false;
		else
			radiusAllow = true;
		
		if(requireMode)
		if(player.mode == mode)
			modeAllow = true;
		else
			modeAllow = false;
		else
			modeAllow = true;
		
		// The ability gate passes once the NoteGUI ability count reaches abilityNum, e.g. 2 >= 2.
		if(requireAbility){
			if(manager.ability >= abilityNum)
				ability = true;
			else
				ability = false;
		}
		else
			ability = true ;
	
		// Player height must lie strictly between Lower and Upper; exactly on either bound, region
		// is false.
		if(player.transform.position.y > Lower.position.y)
			if(player.transform.position.y < Upper.position.y)
		{
			region = true;
		}
		else
			region = false ;
		else
			region = false ;
				
		mousePos = inputManager.selectPos ;
		
		// Player modes -1 and -2 and an open cards view (cards.show) turn the icons off whatever
		// the other gates say.
		if(Vector2.Distance(transform.position , inputManager.selectPos) < inputManager.actionDist && radiusAllow && !cards.show && !disabled && region && !shutDown && ability && modeAllow && player.mode != -1 && player.mode != -2 && !engineYield)
			on = true ;
		else
			on = false ;
	}
	public InputManager inputManager ;
}
