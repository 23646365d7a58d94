/*
 * Copies the speed field onto the attached Animator every physics step, and when flip is set,
 * mirrors the object along x at start with even odds.
 */
using UnityEngine;

[System.Serializable]
public class GeneralAnimationSpeed : MonoBehaviour
{
    public Animator control;
    public float speed;

    public bool flip;

    // STARTING
    public virtual void  Start ()
    {
        control = (Animator)GetComponent(typeof(Animator));

        if (flip)
        {
            // Integer Random.Range excludes its upper bound, so this gives 1 or 2 and the mirror
            // happens half the time.
            if (Random.Range(1, 3) == 1)
            {
                Vector3 scale = transform.localScale;
                scale.x = transform.localScale.x * -1;
                transform.localScale = scale;
            }
        }
    }
    // STARTING

    public virtual void  FixedUpdate ()
    {
        control.speed = speed;
    }
    public void Main ()
    {
    }
}
