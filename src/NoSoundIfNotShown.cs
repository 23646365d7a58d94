using UnityEngine;

/// <summary>
/// Fades this sprite's sound out while its renderer is hidden and back to the starting volume when
/// shown.
/// </summary>
public class NoSoundIfNotShown : MonoBehaviour {
	
	public SpriteRenderer rend;
	public float saveVol;
	// Use this for initialization
	public void Start () {
		rend = (SpriteRenderer) GetComponent (typeof (SpriteRenderer));
		
		// The starting volume is the level restored when shown again.
		saveVol = audio.volume;
	}
	
	// Update is called once per frame
	public void Update () {
		if(rend.enabled)
		audio.volume = Mathf.MoveTowards(audio.volume, saveVol, Time.deltaTime / 2);
		
		else
		audio.volume = Mathf.MoveTowards(audio.volume, 0, Time.deltaTime / 2);
	}
}
