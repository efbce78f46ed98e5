/*
 * While the soul strike is active, this moves a spawner right by 1.5 units each frame along y = 9,
 * and it releases one pooled projectile from ArrowSoulStrikePool at its position on every step
 * while shaking the camera. Past x = 10 it jumps back to x = -15 or -30, depending on the
 * ChangePos flag that MoveSpawner toggles each step. The rain lasts as long as the timer for
 * WarcherGame.ARCHER_SS_LEVEL; then Stop ends the strike on SoulStrike and the hero and returns
 * the spawner to its start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArcherSSRain : MonoBehaviour
{
    [Header("Soul Strike Rain Timers")]
    public float arrowRainTimer;
    public float lanceRainTimer;
    public float forkRainTimer;
    float stopTimer;
    Hero hero;

    [Space(20)]
    public Transform arrowForRain;
    public GameObject enemies;

    Vector2 StartPosition = new Vector2(-15, 9);

    int StartPos = -15;
    int MovedPos = -30;
    bool ChangePos;
    bool StopRain;

    bool SSstopped = true;


    // Use this for initialization
    void Start()
    {
        GameObject heroObj = GameObject.FindWithTag("Hero");
        hero = heroObj.GetComponent<Hero>();
        // Levels other than 1 to 3 leave stopTimer at 0.
        if (WarcherGame.ARCHER_SS_LEVEL == 1)
        {
            stopTimer = arrowRainTimer;
        }
        else if (WarcherGame.ARCHER_SS_LEVEL == 2)
        {
            stopTimer = lanceRainTimer;
        }
        else if (WarcherGame.ARCHER_SS_LEVEL == 3)
        {
            stopTimer = forkRainTimer;
        }


    }

    public void reset()
    {
        transform.position = StartPosition;
    }
    void Update()
    {
        // For example, starting from -15, seventeen steps of 1.5 reach 10.5 and trigger this wrap.
        if (transform.position.x > 10)
        {
            if (ChangePos == true)
                transform.position = new Vector2(StartPos, 9);
            else
                transform.position = new Vector2(MovedPos, 9);

        }

        if (SoulStrike.soulStrk.isActive)
        {
            SSstopped = false;
            if(!StopRain)
            {
                Spawn();
                MoveSpawner();
                CameraShake.camShk.start2Shake();
            }
            // A new timer coroutine starts on every frame the strike is active, so Stop can be
            // reached many times; its SSstopped check returns early whenever SSstopped is already
            // true.
            StartCoroutine(MakeItRainTimer());

        }
    }
    void Spawn()
    {
        GameObject projectile = ArrowSoulStrikePool.arrowssPool.getPooledProjectile();
        if (projectile != null)
        {
            projectile.SetActive(true);
            projectile.transform.position = transform.position;
        }
    }

    public void Stop()
    {
        if (SSstopped) return;

        StopRain = true;
        SoulStrike.ActivateArrowsRain = false;
        SoulStrike.soulStrk.setStopSS();
        SSstopped = true;
        hero.deactivateSoulStrike();
        reset();
    }
    public void MoveSpawner()
    {
        ChangePos = !ChangePos;
        Vector2 NewPos = transform.position;

        NewPos.x += 1.5f;
        transform.position = NewPos;
    }

    IEnumerator MakeItRainTimer()
    {
        yield return new WaitForSeconds(stopTimer);
        Stop();
    }

    void OnCollisionEnter2D(Collision2D _col)
    {

        // Any collision except with an ArrowHit-tagged object moves the spawner to the origin.
        if (_col.gameObject.tag != "ArrowHit")
        {
            transform.position = new Vector2(0, 0);
        }
    }

}
