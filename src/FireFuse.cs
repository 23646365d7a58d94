/*
 * Plays this object's audio at 0.75 volume only while the renderer is shown.
 */
using UnityEngine;

[System.Serializable]
public class FireFuse : MonoBehaviour {
	
public SpriteRenderer rend;

	public void Update () {
	if (rend.enabled)
	audio.volume = 0.75f;
	else
	audio.volume = 0;
	}
}
