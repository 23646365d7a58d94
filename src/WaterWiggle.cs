/*
 * Makes the x scale wobble around its starting width. A coroutine picks a new target and easing
 * speed every 0.1 to 0.25 seconds, and Update eases toward that target.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaterWiggle : MonoBehaviour
{
    public float speed;
    public float targetX;

    float saveX;

    // START
    public virtual void  Start ()
    {
        saveX = transform.localScale.x;
        StartCoroutine(Interval());
    }
    // START

    // UPDATE
    public virtual void  Update ()
    {
        Vector3 scale = transform.localScale;
        scale.x = Mathf.Lerp(transform.localScale.x, targetX, Time.deltaTime * speed);
        transform.localScale = scale;
    }
    // UPDATE
    public virtual IEnumerator  Interval ()
    {
        while (true)
        {
            // Integer Random.Range excludes 6, so the speed is 1 through 5.
            speed = Random.Range(1, 6);
            // Float Random.Range includes both ends, so the offset runs from -2.5 to 2.6.
            targetX = saveX + Random.Range(-2.5f, 2.6f);
            yield return new WaitForSeconds(Random.Range(0.1f, 0.25f));
        }
    }
    // INTERVAL
    public void Main ()
    {
    }
}
