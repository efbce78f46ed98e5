using UnityEngine;

/// <summary>
/// Turns counter-clockwise against the parent's clockwise spin.
/// </summary>
public class SoulCatcherOrb : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Rotate(0, 0, 300 * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D _col)
    {
    }

}
