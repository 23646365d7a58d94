/*
 * Runs a fire trail toward a drywall and burns the wall down, as a three-state machine that ON
 * starts. State 0 parks the hidden trail at its start. State 1 moves the trail toward the wall
 * unless it is put out at the water line. State 2 plays the burn animation and hides the wall when
 * the animation ends.
 */
using UnityEngine;

[System.Serializable]
public class Drywall : MonoBehaviour {

	public SpriteRenderer rendWall;
	public Animator controlWall;
	public GameObject dryWall;
	public RuntimeAnimatorController wallBurn;
	public Transform wallRight;
	public int state;
	public GameObject fireTrail;
	public SpriteRenderer fireTrailRend;
	public Vector2 initialPosFire;
	public Transform waterLine;
	public WaterLine waterLineData;
	public IconSystem fireCast;
	public AudioClip burnSound;
	
	// Use this for initialization
	void Start () {
		controlWall.speed = 0.5f;
		state = 0;
		initialPosFire = fireTrail.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (state == 0) {
			fireTrail.transform.position = initialPosFire;
			fireTrailRend.enabled = false;
		}
		if (state == 1) {
			fireTrail.transform.position = new Vector3(Mathf.MoveTowards(fireTrail.transform.position.x, 
			                                                               dryWall.transform.position.x - 50,
			                                                             Time.deltaTime * 100),
			                                           fireTrail.transform.position.y,
			                                           fireTrail.transform.position.z);
			fireTrailRend.enabled = true;
			// If the trail comes within 10 units either side of the water line while the umbrella
			// flag is false, the fire goes out, and state 0 snaps the trail back in the next
			// frame.
			if (fireTrail.transform.position.x > waterLine.position.x - 10) {
				if (fireTrail.transform.position.x < waterLine.position.x + 10) {
					if (waterLineData.umbrella == false) {
						fireCast.disabled = false;
						state = 0;
					}
				}
			}
			// MoveTowards lands exactly on its target, so this equality check holds once the trail
			// arrives.
			if (fireTrail.transform.position.x == dryWall.transform.position.x - 50) {
				wallRight.position = new Vector3(9412, wallRight.position.y, wallRight.position.z);
				state = 2;
			}
		}
		if (state == 2) {
			// The renderer is still on only in the first state-2 frame, because it is switched off
			// just below, so the burn sound plays once.
			if (fireTrailRend.enabled == true) {
				audio.volume = 0.5f;
				audio.PlayOneShot(burnSound);
			}
			fireTrail.transform.position = initialPosFire;
			fireTrailRend.enabled = false;
			controlWall.speed = 1.25f;
			controlWall.runtimeAnimatorController = wallBurn;
			if (rendWall.sprite.name == "spr_drywall_burn_strip14_13") {
				controlWall.speed = 0;
				rendWall.enabled = false;
			}
		}
	}

	public void ON () {
		if (state == 0) {
			state = 1;
		}
	}
}
