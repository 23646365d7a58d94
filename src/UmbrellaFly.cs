/*
 * Moves this object up and to the left while spinning it, with speed growing by 20 per second, and
 * destroys it five seconds after Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UmbrellaFly : MonoBehaviour {

	public float speed;
	// Use this for initialization
	public IEnumerator Start () {
		yield return new WaitForSeconds(5);
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () {
		// The horizontal step is 80 times speed per second, since 100 is divided by 1.25.
		transform.position = new Vector3(transform.position.x - (100 * Time.deltaTime * speed/1.25f), transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, transform.position.y + (25 * Time.deltaTime * speed), transform.position.z);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + (12 * Time.deltaTime * speed));

		speed = speed + (Time.deltaTime * 20);
	}
}
