/*
 * Flashes a sprite briefly: hidden at start, shown by activate, then hidden again 0.12 seconds
 * later by a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUpBackground : MonoBehaviour
{
    public static LevelUpBackground lvlUpBack;
    // Use this for initialization

    void Awake()
    {
        // Each Awake overwrites this static reference, so it points to the last instance awakened.
        lvlUpBack = this;
    }
    void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void activate()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        // The string must match the hide method's name exactly.
        StartCoroutine("hide");

    }
    public IEnumerator hide()
    {
        yield return new WaitForSeconds(0.12f);
        this.GetComponent<SpriteRenderer>().enabled = false;
    }
}
