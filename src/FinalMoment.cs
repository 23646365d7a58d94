/*
 * The first time the player gets right of and above this object, this locks quitting, sets the
 * player's mode to -100 and hides the cursor; allow keeps this to a single frame.
 */
using UnityEngine;

[System.Serializable]
public class FinalMoment : MonoBehaviour {
	
	public Move player;
	public bool allow;
	public Quit quitter;
	
	// Use this for initialization
	void Start () {
		allow = true;
		player = (Move)GameObject.Find("Player").GetComponent(typeof(Move));
	}
	
	// Update is called once per frame
	void Update () {
		if (player.gameObject.transform.position.x > transform.position.x) {
			if (player.gameObject.transform.position.y > transform.position.y) {
				if (allow == true) {
					quitter.lockQuit = true;
					allow = false;
					player.mode = -100;
					Screen.showCursor = false;
				}
			}
		}
	}
}
