/*
 * Keeps an icon at a steady on-screen size by scaling it with the main camera's orthographic size
 * every frame. When on is set, it eases in extra enlargement through mod. Awake also sets up the
 * circle collider that serves as its click area.
 */
using UnityEngine;

[System.Serializable]
public class IconScaleToCamera : MonoBehaviour
{
    Camera cam;
    public float scale;
    CircleCollider2D clickArea;

    public bool on;
    public float mod;

    // AWAKE
    public virtual void  Awake ()
    {
        clickArea = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));

        cam = (Camera)(GameObject.Find("Main Camera")).GetComponent("Camera");
        scale = 135;
        clickArea.center = new Vector2(-0.5f, 0.5f);
        clickArea.radius = 12;
    }
    // AWAKE

    // UPDATE
    public virtual void  Update ()
    {
        Vector3 iconScale = transform.localScale;
        // With orthographic size 270, scale 135 and mod 0, x becomes 2; y is then copied from x so
        // the icon stays square.
        iconScale.x = cam.orthographicSize / scale + mod;
        transform.localScale = iconScale;

        iconScale = transform.localScale;
        iconScale.y = transform.localScale.x;
        transform.localScale = iconScale;

        // With on set and size 270, mod eases toward 270/135/3.5 ≈ 0.57, which grows the icon by
        // about 29 percent.
        if (on)
            mod = Mathf.Lerp(mod, cam.orthographicSize / scale / 3.5f, Time.deltaTime * 4);
        else
            mod = Mathf.Lerp(mod, 0, Time.deltaTime * 4);
    }
    // UPDATE
    public void Main ()
    {
    }
}
