/*
 * Colors the object's renderer red at start and green once ON is called, so its color shows
 * whether ON has run.
 */
using UnityEngine;

[System.Serializable]
public class HookNodeTest : MonoBehaviour
{

    // START
    public virtual void  Start ()
    {
        renderer.material.color = Color.red;
    }
    // START

    // ON
    public virtual void  ON ()
    {
        renderer.material.color = Color.green;
    }
    // ON
    public void Main ()
    {
    }
}
