using UnityEngine;

/// <summary>
/// Stretches this object between Pos1 and Pos2, sitting at the midpoint.
/// </summary>
[System.Serializable]
public class LINE : MonoBehaviour
{
    public Transform Pos1;
    public Transform Pos2;

    public virtual void  Update ()
    {
        float x1 = (Pos1.position.x + Pos2.position.x) / 2;
        Vector3 pos1 = transform.position;
        pos1.x = x1;
        transform.position = pos1;

        float y1 = (Pos1.position.y + Pos2.position.y) / 2;
        Vector3 pos2 = transform.position;
        pos2.y = y1;
        transform.position = pos2;

        // Z scale holds the 2D distance, so the model must be one unit long along its local Z.
        float z = Vector2.Distance(Pos1.position, Pos2.position);
        Vector3 scale1 = transform.localScale;
        scale1.z = z;
        transform.localScale = scale1;

        // LookAt runs last so the local Z axis points to Pos2 after moving.
        transform.LookAt(Pos2.position);
    }
    public void Main ()
    {
    }
}
