/*
 * When the player is right of and above this object, this slows the player's animations and sets
 * its mode once, then keeps pulling the player's target speed toward 75.
 */
using UnityEngine;

[System.Serializable]
public class DownGrade : MonoBehaviour {

	public Move player;
	public bool allow;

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
					allow = false;
					player.display.idle = player.display.idle3;
					player.display.walk = player.display.slowWalk2;
					player.display.walkSpeed = 0.5f;
					player.mode = -30;
				}
				// Eases by 75 per second, so a target speed of 150 reaches 75 after one second.
				player.targetSpeed = Mathf.MoveTowards(player.targetSpeed, 75, Time.deltaTime * 75);
			}
		}
	}
}
