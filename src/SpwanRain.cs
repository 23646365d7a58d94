/*
 * Spawns one rain copy per frame as a child at this position until ammount equals goal, e.g. goal
 * 50 takes 50 frames; goal 0 spawns none.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpwanRain : MonoBehaviour
{
    public GameObject rain;
    public int goal;
    private int ammount;

    public virtual IEnumerator Start()
    {
        while (ammount != goal)
        {
            GameObject drop = Instantiate(rain, transform.position, transform.rotation) as GameObject;
            drop.transform.parent = transform;
            ammount++;
            yield return null;
        }
    }
}
