/*
 * Recycles pooled rain drops into the rectangle between lowerLeft and upperRight.
 * ExecuteInEditMode makes it run in the editor too, where Update only draws the rectangle outline
 * in green. In play mode FixedUpdate sets run from the camera's distance to the corners. While run
 * is set, Run renames one available drop to RainDrop[Used], which starts its fall, places it at
 * random and waits freq seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[ExecuteInEditMode]
public class RainSpawner : MonoBehaviour {
	
	public Transform lowerLeft;
	public Transform upperRight;
	
	public float freq;
	
	public bool run;
	
	public float dist1;
	public float dist2;

	public Transform target;
	
	void Awake () {
		target = GameObject.Find("Main Camera").transform;
		StartCoroutine(Run());
	
	}
	
	void Update () {
		
		DebugLines();
	}
	
	void FixedUpdate () {
		if(Application.isPlaying){
			dist1 = Vector2.Distance(target.position, lowerLeft.position);
			dist2 = Vector2.Distance(target.position, upperRight.position);
		
			// Rain runs when either corner is within four orthographic sizes of the camera; for
			// example, an orthographic size of 100 gives a 400 unit radius.
			if(dist1 < Camera.main.orthographicSize*4 || dist2 < Camera.main.orthographicSize*4)
			run = true;
			else run = false;
		}
		
	}
	
	 IEnumerator Run () {
		for(;;){
			if(run && Application.isPlaying){
				if(GameObject.Find ("RainDrop[Available]")){
					
				GameObject obj = GameObject.Find ("RainDrop[Available]");
				
				obj.transform.name = "RainDrop[Used]";
				
				Vector3 newPos = obj.transform.position;
				// The float overload of Random.Range includes its upper end, so the +1 lets drops
				// land up to one unit past the right and top edges.
				newPos.x = Random.Range(lowerLeft.position.x, upperRight.position.x + 1);
				obj.transform.position = newPos;
				
				newPos = obj.transform.position;
				newPos.y = Random.Range(lowerLeft.position.y, upperRight.position.y + 1);
				obj.transform.position = newPos;
				
				}
				
				yield return new WaitForSeconds(freq);
			} else yield return null;
		}
	}
	
	void DebugLines () {
		
		Debug.DrawLine(lowerLeft.position, new Vector2(upperRight.position.x,lowerLeft.position.y),Color.green);
		Debug.DrawLine(new Vector2(upperRight.position.x,lowerLeft.position.y), upperRight.position, Color.green);
		Debug.DrawLine(upperRight.position, new Vector2(lowerLeft.position.x, upperRight.position.y), Color.green);
		Debug.DrawLine(new Vector2(lowerLeft.position.x, upperRight.position.y), lowerLeft.position, Color.green);
	}
}
