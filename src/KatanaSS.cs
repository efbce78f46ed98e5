/*
 * A soul-strike katana that flies from its spawn point to (10, -3), then mirrors, turns 90 degrees
 * and flies back, damaging any Enemy or Boss it passes through. Update drives the two legs by
 * checking whether the blade is within 0.5 units on each axis of the current target. When it
 * arrives home it ends the soul strike and destroys itself.
 */
using UnityEngine;

public class KatanaSS : MonoBehaviour
{
    Hero hero;
    GameObject[] enemy;
    public float attackTime;

    bool canAttack;

    Vector3 returnPoint;
    Vector3 endPoint;
    Vector3 scaleRet;
    Vector3 rotRet;

    bool isReturning;

    // Use this for initialization
    void Start()
    {
        GameObject heroObj = GameObject.FindWithTag("Hero");
        hero = heroObj.GetComponent<Hero>();
        returnPoint = transform.position;
        endPoint = new Vector3(10, -3f);
        iTween.MoveTo(gameObject, endPoint, attackTime);
        // A copy of the original scale with x forced to -1; it is applied on the return leg to
        // flip the blade horizontally.
        scaleRet = transform.localScale;
        scaleRet.x = -1;


    }

    // Update is called once per frame
    void Update()
    {
        // The arrival box for (10, -3) is x in (9.5, 10.5) and y in (-3.5, -2.5), and isReturning
        // makes the turn happen only on the first frame inside it.
        if (transform.position.y < endPoint.y + 0.5f && transform.position.y > endPoint.y - 0.5f
            && transform.position.x < endPoint.x + 0.5f && transform.position.x > endPoint.x - 0.5f)
        {
            if (!isReturning)
            {
                iTween.MoveTo(gameObject, returnPoint, attackTime);
                transform.localScale = scaleRet;
                transform.Rotate(0, 0, -90);
                canAttack = true;
            }

            isReturning = true;
        }

        // The blade starts at returnPoint, so canAttack, which is set only at the turn, keeps this
        // from firing on the first frames.
        if (transform.position.y < returnPoint.y + 0.5f && transform.position.y > returnPoint.y - 0.5f
            && transform.position.x < returnPoint.x + 0.5f && transform.position.x > returnPoint.x - 0.5f
            && canAttack)
        {
            attack();
            canAttack = false;
        }



    }

    public void attack()
    {

        hero.deactivateSoulStrike();
        SoulStrike.soulStrk.setStopSS();
        Destroy(gameObject);
    }

    public void searchEnemies()
    {
        if (enemy == null)
        {
            enemy = GameObject.FindGameObjectsWithTag("Enemy");
        }

        foreach (GameObject go in enemy)
        {
            killEnemy(go);
        }

    }

    public void killEnemy(GameObject _enemy)
    {

        if (_enemy.GetComponent<Enemy>())
        {
            _enemy.GetComponent<Enemy>().checkEnemyHitType(2f);
        }
        if (_enemy.GetComponent<Boss>())
        {
            _enemy.GetComponent<Boss>().checkBossHitType(BossesManager.Instance.ssDamage);
        }

        SoundEffects.Instance.playKinaSSSound();
        CameraShake.camShk.start2Shake();

    }

    public void killAfterAnim()
    {
        hero.deactivateSoulStrike();
        SoulStrike.soulStrk.setStopSS();
        Destroy(gameObject);
    }



    void OnTriggerEnter2D(Collider2D _col)
    {

        if (_col.GetComponent<Enemy>())
        {
            _col.GetComponent<Enemy>().checkEnemyHitType(2f);
        }

        if (_col.GetComponent<Boss>())
        {
            _col.GetComponent<Boss>().checkBossHitType(BossesManager.Instance.ssDamage);
        }
    }
}
