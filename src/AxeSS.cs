/*
 * A soul-strike axe that tweens straight down to y = -8.85 over attackTime and damages any Enemy
 * or Boss it touches on the way. Once it has been on screen and then leaves it, it ends the soul
 * strike on the hero and SoulStrike and destroys itself.
 */
using UnityEngine;

public class AxeSS : MonoBehaviour {


    Hero hero;
	GameObject[] enemy;


	public float attackTime;

	bool canAttack;

	// Use this for initialization
	void Start () {
        GameObject heroObj = GameObject.FindWithTag("Hero");
        hero = heroObj.GetComponent<Hero>();
		Vector3 endPoint = transform.position;
		endPoint.y = -8.85f;
		iTween.MoveTo(gameObject, endPoint, attackTime);

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void attack()
	{
	}

	public void searchEnemies()
	{
		// The enemy array is cached on the first call, so later calls hit only the enemies that
		// existed at that time.
		if(enemy == null)
		{
			enemy = GameObject.FindGameObjectsWithTag("Enemy");
		}

		foreach(GameObject go in enemy)
		{
			killEnemy(go);
		}

	}

	public void killEnemy(GameObject _enemy)
	{

		if(_enemy.GetComponent<Enemy>())
		{
            _enemy.GetComponent<Enemy>().checkEnemyHitType(2f);
		}
		if(_enemy.GetComponent<Boss>())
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

	void OnBecameVisible()	
	{
		canAttack = true;
	}

	void OnBecameInvisible()
	{

		// canAttack is set only by OnBecameVisible, so an axe that was never on screen is not
		// removed here.
		if(canAttack == false)
		{

			return;
		}

		attack();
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
