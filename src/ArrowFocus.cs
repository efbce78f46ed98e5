/*
 * A singleton whose setPosition turns off gravity on its Rigidbody2D and pins the object at (-4,
 * 5), with a public isActive flag.
 */
using UnityEngine;

public class ArrowFocus : MonoBehaviour
{

    public static ArrowFocus arrFocus;
    public bool isActive;

    Vector2 positionToShoot = new Vector2(-4f, 5);

    // Use this for initialization
    void Awake()
    {
        arrFocus = this;
    }

    public void setPosition()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        transform.position = positionToShoot;
    }
}
