/*
 * Plays a scripted ending. Start launches Run, which waits until another script sets go. Run then
 * fires three lightning strikes with growing camera shake, pans and zooms the camera, fades in a
 * cover and a hum, and quits the application. Each strike starts flash as its own coroutine, so
 * the white flicker runs alongside the strike instead of delaying it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LightningStrike : MonoBehaviour {

	public SpriteRenderer symbolRend;
	public Animator symbolAni;
	public RuntimeAnimatorController symbolIdle;
	public RuntimeAnimatorController symbolGlow;

	public SpriteRenderer strikeRend;
	public Animator strikeAni;
	public SpriteRenderer cover;
	public SpriteRenderer coverSymbol;
	public Follow cam;
	public OffSetRegion camOff;
	public ZoomRegion camZoom;
	public bool go;
	public AudioClip strike1;
	public AudioClip strike2;
	public AudioClip strike3;
	public AudioSource endHum;
	public SpriteRenderer whiteCover;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(Run());
	}
	
	public IEnumerator Run () {
		symbolAni.speed = 0.5f;
		symbolAni.runtimeAnimatorController = symbolIdle;
		
		while(!go) {
			yield return null;
		}

		// The strikes last 0.25, 0.5 and 0.75 seconds with shake power 5, 10 and 15, and are
		// separated by gaps of 0.5 and 0.75 seconds.
		yield return new WaitForSeconds(2);
		audio.volume = 1;
		audio.PlayOneShot(strike1);
		StartCoroutine(flash());
		strikeRend.enabled = true;
		strikeAni.speed = 1.25f;
		cam.shake = true;
		cam.shakePower = 5;
		yield return new WaitForSeconds(0.25f);
		cam.shake = false;
		strikeRend.enabled = false;
		strikeAni.speed = 0;
		
		yield return new WaitForSeconds(0.5f);
		
		audio.volume = 1;
		audio.PlayOneShot(strike2);
		StartCoroutine(flash());
		strikeRend.enabled = true;
		strikeAni.speed = 1.25f;
		cam.shake = true;
		cam.shakePower = 10;
		yield return new WaitForSeconds(0.5f);
		cam.shake = false;
		strikeRend.enabled = false;
		strikeAni.speed = 0;

		yield return new WaitForSeconds(0.75f);

		audio.volume = 1;
		audio.PlayOneShot(strike3);
		StartCoroutine(flash());
		cam.shake = true;
		cam.shakePower = 15;
		strikeRend.enabled = true;
		strikeAni.speed = 1.25f;

		// Only the third strike switches the symbol to its glowing animation and moves the camera
		// offset and zoom.
		symbolAni.speed = 1;
		symbolAni.runtimeAnimatorController = symbolGlow;

		camOff.offSet = new Vector2(260, 255);
		camOff.speed = 0.125f;
		camZoom.zoom = 100;
		camZoom.zoomSpeed = 0.125f;

		yield return new WaitForSeconds(0.75f);
		cam.shake = false;
		strikeRend.enabled = false;
		strikeAni.speed = 0;

		yield return new WaitForSeconds(2);
		endHum.audio.volume = 0;
		endHum.audio.Play();
		// At 0.125 per second, a cover alpha and a hum volume that start from 0 take eight seconds
		// to reach 1.
		while((cover.color.a != 1) && (coverSymbol.color.a != 1)) {
			endHum.audio.volume = Mathf.MoveTowards(endHum.audio.volume, 1, Time.deltaTime * 0.125f);

			cover.color = new Color(cover.color.r, cover.color.g, cover.color.b, 
			                        Mathf.MoveTowards(cover.color.a, 1, Time.deltaTime * 0.125f));
			coverSymbol.color = new Color(coverSymbol.color.r, coverSymbol.color.g, coverSymbol.color.b, 
			                              Mathf.MoveTowards(coverSymbol.color.a, 1, Time.deltaTime * 0.125f));
			yield return null;
		}
		// The cover stays up for 18 seconds before the application quits.
		yield return new WaitForSeconds(18);

		print("Game Over");
		Application.Quit();
		yield return null;
	}

	/// <summary>
	/// Shows the white cover twice, using three random waits of 0.025 to 0.1 seconds, so the whole
	/// flicker lasts between 0.075 and 0.3 seconds.
	/// </summary>
	public IEnumerator flash() {
		whiteCover.enabled = true;
		yield return new WaitForSeconds(Random.Range(0.025f, 0.1f));
		whiteCover.enabled = false;
		yield return new WaitForSeconds(Random.Range(0.025f, 0.1f));
		whiteCover.enabled = true;
		yield return new WaitForSeconds(Random.Range(0.025f, 0.1f));
		whiteCover.enabled = false;
	}
}
