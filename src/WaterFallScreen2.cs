/*
 * After ON, this drops the water source toward end and shows the trail while it moves. When the
 * source arrives, it reactivates the leap icon, spawns a splash 55 units above end and destroys
 * the line.
 */
using UnityEngine;

[System.Serializable]
public class WaterFallScreen2 : MonoBehaviour {

	public GameObject line;
	public Transform source;
	public Transform end;
	public bool on;
	public IconSystem leaper;
	public float speed;
	public GameObject splash;
	public SpriteRenderer trail;

	// Use this for initialization
	void Start () {
		on = false;
		speed = 325;
	}

	public void ON () {
		on = true;
	}

	// Update is called once per frame
	void Update () {
		if (on == true) {
			trail.enabled = true;
			source.position = new Vector3(source.position.x, 
			                              Mathf.MoveTowards(source.position.y, end.position.y, Time.deltaTime * speed),
			                              source.position.z);
			// Adds 35 each frame rather than each second, on top of the 325 set in Start.
			speed = speed + 35;
			if (source.position.y == end.position.y) {
				on = false;
				leaper.shutDown = false;
				Instantiate(splash, 
				            new Vector2(end.position.x, 
				            			end.position.y + 55), 
				            transform.rotation);
				Destroy(line);
			}
		} else {
			trail.enabled = false;
		}
	}
}
