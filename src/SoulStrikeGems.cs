/*
 * Keeps a fixed pool of totalGems inactive gems built in Start, and drops one at a given point
 * with a dropPercent chance.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulStrikeGems : MonoBehaviour
{

	public static SoulStrikeGems Instance;
	public int dropPercent;
	public GameObject ssGem;
	List<GameObject> gemList;
	public int totalGems;

	public bool isGemActive = false;

	void Start()
	{
		gemList = new List<GameObject>();
		fillList();
	}

	void Awake()
	{
		Instance = this;
	}

	public void checkGemDrop(Vector2 _pos)
	{
		// The integer Range excludes its upper bound, so chance runs from 1 to 100; dropPercent 25
		// drops on 25 of those values, 0 never drops and 100 always does.
		int chance = Random.Range(1, 101);
		if (chance <= dropPercent)
		{
			// Returns null when every pooled gem is active; the drop is then skipped.
			GameObject gO = getPooledGem();
			if (gO == null) return;
			gO.SetActive(true);
			gO.transform.position = _pos;
			isGemActive = true;
		}
	}

	public void fillList()
	{
		for (int i = 0; i < totalGems; i++)
		{
			GameObject gO = Instantiate(ssGem);
			gO.SetActive(false);
			gemList.Add(gO);
		}
	}

	public GameObject getPooledGem()
	{
		for (int i = 0; i < gemList.Count; i++)
		{
			if (!gemList[i].activeInHierarchy)
			{
				return gemList[i];
			}
		}
		return null;
	}
}
