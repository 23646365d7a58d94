/*
 * Stretches an object into a connector between Pos1 and Pos2 every frame. It sits at their
 * midpoint, its z scale equals their 2D distance, and LookAt turns its z axis toward Pos2.
 */
using UnityEngine;

[System.Serializable]
public class LINE : MonoBehaviour
{
    public Transform Pos1;
    public Transform Pos2;

    public virtual void  Update ()
    {
        Vector3 position = transform.position;
        position.x = (Pos1.position.x + Pos2.position.x) / 2;
        transform.position = position;

        position = transform.position;
        position.y = (Pos1.position.y + Pos2.position.y) / 2;
        transform.position = position;

        Vector3 scale = transform.localScale;
        // Passing the positions as Vector2 drops z, so only the x and y separation counts.
        scale.z = Vector2.Distance(Pos1.position, Pos2.position);
        transform.localScale = scale;

        transform.LookAt(Pos2.position);
    }
    public void Main ()
    {
    }
}
