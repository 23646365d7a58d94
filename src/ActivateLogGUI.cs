/*
 * Once the player passes this object's x while Move.logs isn't 3, shows the log GUI and destroys
 * this trigger.
 */
using UnityEngine;

[System.Serializable]
public class ActivateLogGUI : MonoBehaviour {
	public Transform player;
	public Logs logGUI;
	public Move move;
	
	public void Start () {
	move = (Move)(GameObject.Find("Player").GetComponent("Move"));
	}

	public void FixedUpdate () {
	
	if(player.transform.position.x > transform.position.x && move.logs != 3){
	logGUI.show = true;
	Destroy(gameObject);}
	}
}
