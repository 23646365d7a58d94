/*
 * While flash is set, the camera background is pushed toward a grey-white. A coroutine clears
 * flash after a random 0.25 to 0.3 seconds, and Update then eases back to the colour saved at
 * Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BackgroundFlash : MonoBehaviour
{
    public bool flash;
    public Camera cam;
    public Color saveColor;

    public virtual void Start()
    {
        saveColor = cam.backgroundColor;
        StartCoroutine(End());
    }

    public virtual void Update()
    {
        if (flash == true)
        {
            Color c;
            float g;
            // All three channels take the value lerped from blue, e.g. blue 0.2 on a 0.016 s frame
            // gives 0.2 + 0.8 × 0.002 = 0.2016.
            g = Mathf.Lerp(cam.backgroundColor.b, 1, Time.deltaTime/8);
            c = cam.backgroundColor;
            c.b = g;
            cam.backgroundColor = c;

            c = cam.backgroundColor;
            c.g = g;
            cam.backgroundColor = c;

            c = cam.backgroundColor;
            c.r = g;
            cam.backgroundColor = c;
        }
        else cam.backgroundColor = Color.Lerp(cam.backgroundColor, saveColor, Time.deltaTime * 2);
    }

    //RANDOMNESS
    public virtual IEnumerator End()
    {
        while (true)
        {
            if (flash == true)
            {
                yield return new WaitForSeconds(Random.Range(.25f, .3f));

                flash = false;
            }
            yield return null;
        }   
    }
}
