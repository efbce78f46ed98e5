/*
 * Pre-creates totalEffects inactive copies of attackEffect in Start and lends them out through
 * getPooledEffect, which returns the first inactive copy or null when all are in use; the static
 * ssKnightPool points at the live instance and is cleared on destroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class KnightSSPool : MonoBehaviour {

	public static KnightSSPool ssKnightPool;

	public GameObject attackEffect;
	public List<GameObject> effectList;
	public int totalEffects = 10;


	// Use this for initialization
	void Awake () {
		ssKnightPool = this;
	}

	void Start () {

		effectList = new List<GameObject>();
		fillList();
	}

	void OnDestroy()
	{
		ssKnightPool= null;
	}
	void fillList()
	{
		for(int i =0; i<totalEffects; i++)
		{
			GameObject go = Instantiate(attackEffect);
			if(go != null)
			{
				go.SetActive(false);
				effectList.Add(go);
			}
		}
	}

	public GameObject getPooledEffect()
	{
		for(int i =0; i< effectList.Count; i++)
		{
			if(!effectList[i].activeInHierarchy)
			{
				return effectList[i];
			}
		}

		return null;
	}
}
