/*
 * Drives one pooled gem from spawn to removal. Enabling it schedules deleteGem after
 * dissapearTime. A hit from a projectile, or from the hero when the knight is selected, freezes
 * the gem on a hit sprite, and after hitTime it breaks and cancels the timed removal. gotoSSBar
 * tweens it to the bar's drop point, where Update starts the absorb animation; giveGem adds value
 * to the gauge and returns the gem to the pool.
 */
using UnityEngine;

public class SoulStrikeGem : MonoBehaviour
{
	public float dissapearTime;
	public int value;
	bool isGivingGem = false;
	public float hitTime = 0.1f;
	public Sprite hitSpr;
	public bool hitted;
	float lastHitTime;

	Animator myAnim;
	Transform myTransform;
	BoxCollider2D myCollider;

	void Awake()
	{
		myAnim = GetComponent<Animator>();
		myTransform = GetComponent<Transform>();
		myCollider = GetComponent<BoxCollider2D>();
	}

	void OnEnable()
	{
		// Runs on each reuse from the pool, so every activation gets a fresh timer and a working
		// collider.
		Invoke("deleteGem", dissapearTime);
		myCollider.enabled = true;
	}

	void Update()
	{
		// With hitTime at 0.1, the hit sprite shows for about a tenth of a second before the gem
		// breaks.
		if (hitted && Time.time > lastHitTime + hitTime)
		{
			stopHit();
		}

		// Absorption starts within 0.5 units of the drop point; clearing the flag stops it from
		// firing twice.
		if (isGivingGem && Utils.isCloseToPos(myTransform.position, SoulStrikeBar.instance.gemsDropPos.transform.position, 0.5f))
		{
			isGivingGem = false;
			absorbGem();
		}
	}

	public void hitGem()
	{
		hitted = true;
		// The collider goes off at once, so one gem takes only one hit.
		GetComponent<Collider2D>().enabled = false;
		lastHitTime = Time.time;
		if (myAnim.enabled)
		{
			myAnim.enabled = false;
			GetComponent<SpriteRenderer>().sprite = hitSpr;
		}
	}

	void stopHit()
	{
		hitted = false;
		if (!myAnim.enabled)
		{
			myAnim.enabled = true;
		}
		breakGem();
	}

	void OnTriggerEnter2D(Collider2D _col)
	{
		if (WarcherGame.characterSelected == WarcherGame.KNIGHT && _col.gameObject.tag == "Hero")
		{
			hitGem();
		}

		if (_col.gameObject.tag == "Arrow" || _col.gameObject.tag == "Spell" || _col.gameObject.tag == "Weapon" || _col.gameObject.tag == "CrossSS")
		{
			hitGem();
			// Each projectile type is consumed by its own handler after it strikes the gem.
			if (_col.gameObject.GetComponent<Arrow>())
			{
				_col.gameObject.GetComponent<Arrow>().afterHit();
			}
			else if (_col.gameObject.GetComponent<Spell>())
			{
				_col.gameObject.GetComponent<Spell>().afterHit();
			}
			else if (_col.gameObject.GetComponent<Power>())
			{
				_col.gameObject.GetComponent<Power>().deleteAfterAnim();
			}
		}
	}

	public void breakGem()
	{
		SoundEffects.Instance.PlaySsGem();
		myCollider.enabled = false;
		CancelInvoke("deleteGem");
		myAnim.Play("SoulStrikeGemBreak");
	}

	public void gotoSSBar()
	{
		isGivingGem = true;
		iTween.MoveTo(gameObject, iTween.Hash("position", SoulStrikeBar.instance.gemsDropPos.transform.position, "delay", 0.1f));
	}

	public void absorbGem()
	{
		iTween.Stop(gameObject);
		myAnim.Play("SoulStrikeGemBallAbsorb");
	}

	public void giveGem()
	{
		SoulStrikeBar.instance.increaseBar(value);
		deleteGem();
	}

	public void deleteGem()
	{
		// Shared flag on the pool, cleared by whichever gem is removed.
		SoulStrikeGems.Instance.isGemActive = false;
		gameObject.SetActive(false);
	}
}
