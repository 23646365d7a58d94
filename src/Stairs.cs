/*
 * Raises three stairs once fire.lit is true, using one endless coroutine that runs every frame.
 * Stair 1 rises to -90, then stair 2 to -20, then stair 3 to 70, and each one lights its
 * RockLight. allow records progress, so stairs that have risen keep bobbing on a sine offset.
 * ActivateSounds runs alongside, plays the start sounds on a schedule, then enables the hum that
 * Run fades in.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Stairs : MonoBehaviour {
	public ZoomRegion zoomer;
	public OffSetRegion offSet;
	
	public Transform stair1;
	public Transform stair2;
	public Transform stair3;
	
	public RockLight stairRend1;
	public RockLight stairRend2;
	public RockLight stairRend3;
	
	public FirePit fire;
	
	private float flow;
	
	public int allow;
	
	public AudioClip startSound1;
	public AudioClip startSound2;
	public AudioClip startSound3;
	
	public bool startSounds; 
	
	public bool allowHum;
	public bool allowSetup;
	
	public AudioClip humSound;
	
	public QueSystem musicalSystem;
	public AudioClip musicalQue;
	
	public void Start () {
	allow = 0;
	
	Vector3 startPos1 = stair1.localPosition;
	startPos1.y = -212;
	stair1.localPosition = startPos1;
	Vector3 startPos2 = stair2.localPosition;
	startPos2.y = -250;
	stair2.localPosition = startPos2;
	Vector3 startPos3 = stair3.localPosition;
	startPos3.y = -282;
	stair3.localPosition = startPos3;
	
	startSounds = false;
	allowSetup = true;
	allowHum = false;
	
	musicalSystem = (QueSystem)(GameObject.Find("QueManager").GetComponent("QueSystem"));
	
	StartCoroutine(Run());
	}

	public IEnumerator Run () {
		while(true){
		// flow swings between -10 and 10 over real time and offsets the float targets below.
		flow = Mathf.Sin(Time.realtimeSinceStartup) * 10;
	
		if(fire.lit){ 
		
		if(!startSounds){
		musicalSystem.nextClip = musicalQue;
		startSounds = true;
		StartCoroutine(ActivateSounds());}
	
		// After allow becomes 1, stair 1 bobs away from exactly -90. The allow == 1 test keeps
		// this branch selected until stair 2 arrives.
		if((stair1.transform.localPosition.y == -90 || allow == 1) && stair2.transform.localPosition.y != -20){
		allow = 1;
		stairRend2.run = true;
		Vector3 risePos2 = stair2.transform.localPosition;
		risePos2.y = Mathf.MoveTowards(risePos2.y, -20, Time.deltaTime * 200);
		stair2.transform.localPosition = risePos2;
	}
		else{
		
		// The first pass plays the first start sound and waits half a second. Setting run
		// afterwards stops it from repeating.
		if(!stairRend1.run){
		audio.volume = .35f;
		
		audio.PlayOneShot(startSound1);
		
		yield return new WaitForSeconds(.50f);}
		
		stairRend1.run = true;
	
		zoomer.zoom = 300;
		Vector3 risePos1 = stair1.transform.localPosition;
		// MoveTowards moves at most 200 units per second, e.g. 200 * 0.02 s = 4 units in a 50 fps
		// frame. It lands exactly on the target, so the == checks can match.
		risePos1.y = Mathf.MoveTowards(risePos1.y, -90, Time.deltaTime * 200);
		stair1.transform.localPosition = risePos1;}
		
		// Once stair 2 arrives, allow becomes 3 and the camera offset rises while stair 3 climbs.
		if(stair2.transform.localPosition.y == -20)
		if(stair3.transform.localPosition.y != 70){
		allow = 3;
		
		offSet.offSet.y = 140;

		stairRend3.run = true;
		Vector3 risePos3 = stair3.transform.localPosition;
		risePos3.y = Mathf.MoveTowards(risePos3.y, 70, Time.deltaTime * 200);
		stair3.transform.localPosition = risePos3;}
	
		if(stair3.transform.localPosition.y == 70)
		allow = 3;
	
		if(allow > 0){
		Vector3 floatPos1 = stair1.transform.localPosition;
		floatPos1.y = Mathf.MoveTowards(floatPos1.y, -90 + flow, Time.deltaTime * 200);
		stair1.transform.localPosition = floatPos1;}
	
		if(allow > 1){
		Vector3 floatPos2 = stair2.transform.localPosition;
		floatPos2.y = Mathf.MoveTowards(floatPos2.y, -20 + flow, Time.deltaTime * 200);
		stair2.transform.localPosition = floatPos2;}
	
		if(allow > 2){
		Vector3 floatPos3 = stair3.transform.localPosition;
		floatPos3.y = Mathf.MoveTowards(floatPos3.y, 70 + flow, Time.deltaTime * 200);
		stair3.transform.localPosition = floatPos3;}}
	
		if(allowHum){
		
		// allowSetup starts the looping hum once. Volume then climbs at up to 1 per second from
		// the 0 left by ActivateSounds, stopping at 0.5.
		if(allowSetup){
		allowSetup = false;
		audio.loop = true;
		audio.clip = humSound;		
		audio.Play();}
		
		audio.volume = Mathf.MoveTowards(audio.volume, .5f, Time.deltaTime);
		}
			
		yield return null;}
	}
	
	public IEnumerator ActivateSounds () {
	audio.volume = .35f;
	yield return new WaitForSeconds(.50f);
	
	audio.PlayOneShot(startSound2);
	
	yield return new WaitForSeconds(1.50f);
	
	audio.PlayOneShot(startSound3);
	
	yield return new WaitForSeconds(3.50f);
	
	audio.volume = 0;
	allowHum = true;}
	
	
}
