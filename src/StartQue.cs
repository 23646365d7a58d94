/*
 * Hands a music clip to the QueSystem on QueManager once the player is above this object and past
 * it on the chosen side. It fires at most once, and only when the Cards ability reaches skillReq.
 * With fadeOut set it instead lowers masterVolume while the player is above and to the right.
 */
using UnityEngine;

public class StartQue : MonoBehaviour {
	
	private Transform player;
	
	private NoteGUI cards;
	public bool left;
	public bool right;
	private bool lockDown;
	private QueSystem manager;
	
	public bool kickstart;
	
	public AudioClip musicalQue;
	
	public int skillReq;
	public float fadeSpeed;
	
	public bool loop;
	public bool fadeOut;
	public float vol;
	// Use this for initialization
	public void Start () {
		player = GameObject.Find ("Player").transform;
		cards = (NoteGUI) GameObject.Find ("Cards").GetComponent ("NoteGUI");
		manager = (QueSystem) GameObject.Find ("QueManager").GetComponent ("QueSystem");
		// An unset fadeSpeed falls back to 0.5, matching QueSystem's starting fadeInSpeed.
		if(fadeSpeed == 0) fadeSpeed = 0.5f;
		lockDown = false;
	}
	
	// Update is called once per frame
	public void Update () {
		if(player.transform.position.y > transform.position.y)
		if(!lockDown)
		if(cards.ability >= skillReq)
		if(!fadeOut)
		{
			if(left)
			if(player.position.x < transform.position.x)
				NextSong();
			if(right)
			if(player.position.x > transform.position.x)
				NextSong();
		}
		
		if(fadeOut)
		if(player.transform.position.y > transform.position.y)
		if(player.position.x > transform.position.x)
			manager.masterVolume = Mathf.MoveTowards(manager.masterVolume, 0, Time.deltaTime/4);
			
	}
	
	public void NextSong () {
		lockDown = true;
		manager.fadeInSpeed = fadeSpeed;
		manager.audio.loop = loop;
		manager.audio.volume = vol;
		// Normally only nextClip changes, so QueSystem fades the old clip to zero before
		// switching. Kickstart sets both clips and plays at once, skipping that fade.
		if(!kickstart)
		manager.nextClip = musicalQue;
		else{
			manager.nextClip = musicalQue;
			manager.currentClip = musicalQue;
			manager.audio.clip = musicalQue;
			manager.audio.Play();
		}
	}
}
