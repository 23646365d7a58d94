/*
 * Raises a platform in three states after ON. State 0 holds the idle sprite. State 1 plays the
 * raise animation until its last frame. State 2 loops the geyser sound and the up animation while
 * easing the camera offset x toward 0.
 */
using UnityEngine;

[System.Serializable]
public class WaterPlatform : MonoBehaviour {

	private SpriteRenderer rend;
	private Animator control;
	private int state;
	public Sprite idle;
	public RuntimeAnimatorController raise;
	public RuntimeAnimatorController up;
	public OffSetRegion offSet;
	public bool on;
	public AudioClip riseSound;
	public AudioClip gyserSound;

	// Use this for initialization
	void Start () {
		state = 0;
		rend = (SpriteRenderer)(GetComponent(typeof(SpriteRenderer)));
		control = (Animator)(GetComponent(typeof(Animator)));
	}
	
	// Update is called once per frame
	void Update () {
		// The states are separate ifs, so a state change made in one block runs the next state in
		// the same frame.
		if (state == 0) {
			if (on == true) {
				state = 1;
			}
			control.speed = 0;
			control.enabled = false;
			rend.sprite = idle;
		}
		if (state == 1) {
			if (control.enabled == false) {
				audio.volume = 0.5f;
				audio.PlayOneShot(riseSound);
			}
			control.enabled = true;
			control.speed = 0.9f;
			control.runtimeAnimatorController = raise;
			if (rend.sprite.name == "Screen3_platform_raise_strip9_8") {
				state = 2;
			}
		}
		if (state == 2) {
			// The controller only differs from up before it is set below, so the looping sound
			// starts once.
			if (control.runtimeAnimatorController != up) {
				audio.volume = 0.5f;
				audio.clip = gyserSound;
				audio.loop = true;
				audio.Play();
			}
			control.speed = 0.75f;
			control.runtimeAnimatorController = up;
			offSet.offSet.x = Mathf.Lerp(offSet.offSet.x, 0, Time.deltaTime * 2);
		}
	}

	public void ON () {
		on = true;
	}
}
