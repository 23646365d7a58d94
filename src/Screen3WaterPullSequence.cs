/*
 * ON flips between two setups, and every frame Update keeps only the matching leap icon active.
 * set1 and set2 act as latches: each branch arms the other's latch and clears its own, so the
 * water lines swap once per flip.
 */
using UnityEngine;

[System.Serializable]
public class Screen3WaterPullSequence : MonoBehaviour {

	public bool flipState;
	public IconSystem leap1;
	public IconSystem leap2;
	public WaterLine water1;
	public WaterLine water2;
	public bool set1;
	public bool set2;

	// Use this for initialization
	void Start () {
		flipState = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (flipState == false) {
			leap1.shutDown = true;
			leap2.shutDown = false;
			set2 = true;
			if (set1 == true) {
				set1 = false;
				water1.fall = true;
				water2.pour = true;
			}
		} else {
			set1 = true;
			if (set2 == true) {
				set2 = false;
				water1.pour = true;
				water2.fall = true;
			}
			leap1.shutDown = false;
			leap2.shutDown = true;
		}
	}
	
	public void ON() {
		flipState = !flipState;
	}
}
