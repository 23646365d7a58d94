/*
 * When the player is right of and above this object, the waterline has no umbrella and
 * player.cards.ability is above zero, this switches the player to mode -20 with x scale 1. It also
 * pins the left wall and the umbrella position to the waterline and turns off death there.
 */
using UnityEngine;

[System.Serializable]
public class loseUmbrella : MonoBehaviour {

	public Move player;
	public Animate display;
	public WaterLine waterLine;
	public GameObject wallLeft;

	// Use this for initialization
	void Start () {
		player = (Move)GameObject.Find("Player").GetComponent(typeof(Move));
		display = (Animate)GameObject.Find("Display").GetComponent(typeof(Animate));
	}
	
	// Update is called once per frame
	void Update () {
		if (player.gameObject.transform.position.x > transform.position.x) {
			if (player.gameObject.transform.position.y > transform.position.y) {
				if (waterLine.umbrella == false) {
					if (player.cards.ability > 0) {
						// The mode check makes this run once; it repeats only if the player's mode
						// changes away from -20.
						if (player.mode != -20) {
							// The left wall goes 30 units right of the waterline, and the umbrella
							// position goes 55 units right of it.
							wallLeft.transform.position = new Vector3(waterLine.gameObject.transform.position.x + 30, 
							                                          wallLeft.transform.position.y,
							                                          wallLeft.transform.position.z);
							waterLine.noDeath = true;
							display.umbrellaPos = waterLine.gameObject.transform.position.x + 55;
							player.mode = -20;
							player.gameObject.transform.localScale = new Vector3(1, 
							                                                     player.gameObject.transform.localScale.y, 
							                                                     player.gameObject.transform.localScale.z);
						}
					}
				}
			}
		}
	}
}
