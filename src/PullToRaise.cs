using UnityEngine;

[System.Serializable]
public class PullToRaise : MonoBehaviour {

	public WaterPlatform waterPlatform;
	public IconSystem leap1;
	public IconSystem leap2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Once the platform is on, both leap icons stay enabled every frame.
		if (waterPlatform.on == true) {
			leap1.shutDown = false;
			leap2.shutDown = false;
		}
	}
}
