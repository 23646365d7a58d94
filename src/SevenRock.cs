/*
 * Raises a floating rock once its linked fire is lit. aniState 0 plays a turn-on animation until
 * the named last frame shows. aniState 1 then starts the hum, queues a music clip, moves the right
 * wall and floats the rock up while shifting the camera offset. When the fire is out, the rock
 * sinks back, the camera offset y returns toward 40 and the animator is shut off.
 */
using UnityEngine;

[System.Serializable]
public class SevenRock : MonoBehaviour {
	
	private SpriteRenderer rend;
	private Animator control;
	public Sprite off;
	public RuntimeAnimatorController floating;
	public RuntimeAnimatorController turnOn;
	public Fire fire;
	public float saveY;
	public OffSetRegion zoom1;
	public Transform wallRight;
	bool moveAllow;
	public int aniState;
	public Follow cam;
	public AudioClip activeSound;
	public AudioClip humSound;
	public AudioClip fireSound;
	public QueSystem musicalSystem;
	public AudioClip musicalQue;

	// Use this for initialization
	void Start () {
		aniState = 0;
		moveAllow = true;
		saveY = transform.position.y;
		rend = (SpriteRenderer)(GetComponent(typeof(SpriteRenderer)));
		control = (Animator)(GetComponent(typeof(Animator)));
		// Start finds the camera and the music manager by object name, which overwrites any values
		// set in the inspector.
		cam = (Follow)(GameObject.Find("Main Camera").GetComponent(typeof(Follow)));
		musicalSystem = (QueSystem)(GameObject.Find("QueManager").GetComponent(typeof(QueSystem)));
	}
	
	// Update is called once per frame
	void Update () {
		if (fire.lit == true) {
			if (aniState == 0) {
				// The animator is off while the fire is out, so these sounds play only in the
				// first lit frame.
				if (control.enabled == false) {
					audio.volume = 1;
					audio.PlayOneShot(activeSound);
					audio.volume = 0.25f;
					audio.pitch = 1.5f;
					audio.PlayOneShot(fireSound);
				}
				control.enabled = true;
				control.speed = 1;
				control.runtimeAnimatorController = turnOn;
				if (rend.sprite.name == "Seven_light_strip9_8") {
					aniState = 1;
				}
			}
			if (aniState == 1) {
				// moveAllow limits the one-time setup to the first frame of aniState 1. aniState
				// is not reset when the fire goes out, so relighting goes straight back to
				// floating.
				if (moveAllow == true) {
					musicalSystem.nextClip = musicalQue;
					audio.pitch = 1;
					audio.volume = 1;
					audio.clip = humSound;
					audio.loop = true;
					audio.Play();
					wallRight.position = new Vector3(7720, wallRight.position.y, wallRight.position.z);
					moveAllow = false;
				}
				control.enabled = true;
				control.speed = 0.8f;
				control.runtimeAnimatorController = floating;
				// Floats toward 150 units above the start, with a 20-unit sine sway, at up to 100
				// units per second.
				transform.position = new Vector3(transform.position.x,
				                                 Mathf.MoveTowards(transform.position.y, saveY + 150 + (
				                                                   Mathf.Sin(Time.realtimeSinceStartup * 2) * 20), 
				                                                   Time.deltaTime * 100),
				                                 transform.position.z);
				zoom1.offSet.y = Mathf.MoveTowards(zoom1.offSet.y, 130, Time.deltaTime * 100);
				zoom1.offSet.x = Mathf.MoveTowards(zoom1.offSet.x, 0, Time.deltaTime * 50);
			}
		} else {
			transform.position = new Vector3(transform.position.x, 
			                                 Mathf.Lerp(transform.position.y, saveY, 
			           			  		                Time.deltaTime * 10),
			                                 transform.position.z);
			zoom1.offSet.y = Mathf.MoveTowards(zoom1.offSet.y, 40, Time.deltaTime * 100);
			control.speed = 0;
			control.enabled = false;
			rend.sprite = off;
		}
	}
}
