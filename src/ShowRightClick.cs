/*
 * Shows a right-click hint once the player has the umbrella. The animation plays at half speed and
 * holds on its last frame. The hint fades out once the umbrella is in use. A coroutine started in
 * Start checks this every frame.
 */
using UnityEngine;
using System.Collections;

public class ShowRightClick : MonoBehaviour
{
    public Move player;
    public bool allow;
    public bool allow2;
    public SpriteRenderer rend;
    public Animator control;

    public void Start()
    {
        rend = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        control = (Animator)GetComponent(typeof(Animator));

        // allow gates showing the hint and stays false after the umbrella is used. allow2 turns
        // false once the animation reaches its stop frame.
        allow = true;
        allow2 = true;
        // The hint starts hidden and frozen until the player has the umbrella.
        control.speed = 0;        
        rend.enabled = false;
        StartCoroutine(Run());
    }

    public IEnumerator Run()
    {
        while (true)
        {
            if (player.hasUmbrella && allow && allow2)
            {
                rend.enabled = true;
                control.speed = 0.5f;

                // Stop animation before it loops for the first time.
                if (rend.sprite.name == "Rightclick_strip10_9")
                {
                    allow2 = false;
                    control.speed = 0;
                }
            }

            // Fading starts only after the animation has finished, so using the umbrella earlier
            // leaves the hint playing.
            if (player.umbrella && allow2 == false)
            {
                allow = false;
            }

            if (allow == false)
            {
                // Alpha eases toward 0 at rate 2. The renderer itself stays enabled.
                rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, Mathf.Lerp(rend.color.a, 0, Time.deltaTime * 2));                
            }

            yield return null;
        }
    }
}
