/*
 * Keeps a platform bobbing 10 units either side of its starting height until its linked fire is
 * lit. Once the fire is lit, the platform switches off and drops with growing speed to local
 * height -45, and oldWall is moved to x 2218 every frame.
 */
using UnityEngine;

[System.Serializable]
public class PlatFall : MonoBehaviour {
	
	private SpriteRenderer rend;
	private Animator control;
	public Sprite off;
	public RuntimeAnimatorController floating;
	public Fire fire;
	float saveY;
	public Transform oldWall;
	public float vel;
	public AudioClip deactiveSound;
	public AudioClip landSound;
	public bool landed;

	// Use this for initialization
	void Start () {
		vel = 0;
		landed = false;
		saveY = transform.position.y;
		rend = (SpriteRenderer)(GetComponent(typeof(SpriteRenderer)));
		control = (Animator)(GetComponent(typeof(Animator)));
	}
	
	// Update is called once per frame
	void Update () {
		if (fire.lit == true) {
			transform.localPosition = new Vector3(transform.localPosition.x, Mathf.MoveTowards(transform.localPosition.y, 
			                                                                                   -45, Time.deltaTime * vel),
			                                      transform.localPosition.z);
			// The landed flag makes the landing sound play once, in the frame the platform reaches
			// -45.
			if (transform.localPosition.y == -45 && landed == false) {
				landed = true;
				audio.volume = 0.5f;
				audio.PlayOneShot(landSound);
			}
			oldWall.position = new Vector3(2218, oldWall.position.y, oldWall.position.z);

			// vel rises by 200 per second, so one second after lighting the platform moves about
			// 200 units per second.
			vel = vel + (Time.deltaTime * 200);

			// The animator is disabled right after this check, so the deactivate sound plays only
			// in the first lit frame.
			if (control.enabled == true) {
				audio.Stop();
				audio.volume = 0.5f;
				audio.PlayOneShot(deactiveSound);
			}
			control.enabled = false;
			rend.sprite = off;
		} else {
			control.speed = 0.5f;
			transform.position = new Vector3(transform.position.x,
			                                 saveY + (Mathf.Sin(Time.realtimeSinceStartup * 2) * 10),
			                                 transform.position.z);
		}
	}
}
