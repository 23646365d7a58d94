using UnityEngine;

/// <summary>
/// Plays one music track at a time; a new clip is swapped in only after the current one has faded
/// to silence.
/// </summary>
public class QueSystem : MonoBehaviour {
	
	public AudioClip nextClip;
	public AudioClip currentClip;
	
	public float maxVolume;
	//Useful for fading and stuff
	public float masterVolume;
	public float fadeInSpeed;
	// Use this for initialization
	public void Start () {
		fadeInSpeed = 0.5f;
	}
	
	// Update is called once per frame
	public void Update () {
	
		if(currentClip != nextClip){
			// At 1/18 per second a full-volume track takes about 18 seconds to fade out.
			audio.volume = Mathf.MoveTowards(audio.volume, 0, Time.deltaTime/18);
			if(audio.volume == 0){
				currentClip = nextClip;
				audio.clip = currentClip;
				audio.Play();
			}
		}else{
			// masterVolume scales the final level so triggers can fade all music without touching
			// maxVolume.
			audio.volume = Mathf.MoveTowards(audio.volume, maxVolume * masterVolume, Time.deltaTime * fadeInSpeed);
		}
	}
}
