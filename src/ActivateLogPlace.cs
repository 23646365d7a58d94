/*
 * Each frame, enables the icon only while the player's Move component holds three or more logs.
 */
using UnityEngine;

[System.Serializable]
public class ActivateLogPlace : MonoBehaviour {
	public Move player;
	public IconSystem icon;
	
	public void Start () {
	player = (Move)(GameObject.Find("Player").GetComponent("Move"));
	}

	public void Update () {
	
	if(player.logs >= 3)
	icon.shutDown = false;
	else
	icon.shutDown = true;
	}
}
