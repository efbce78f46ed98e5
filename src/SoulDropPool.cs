/*
 * Pre-creates totalIndDrops inactive soul objects in Start, and dropSoul reuses the first inactive
 * one by enabling it and moving it to the given position.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoulDropPool : MonoBehaviour {

	public static SoulDropPool soulDropPool;

	public GameObject soulObj;
	public List<GameObject> soulList;
	public int totalIndDrops = 15;


	// Use this for initialization
	void Awake () {
		soulDropPool = this;
	}

	void Start () {
		soulList = new List<GameObject>();
		fillList();
	}

	public void fillList()
	{
		for(int i =0; i<totalIndDrops; i++)
		{
			GameObject go = Instantiate(soulObj);
			go.SetActive(false);
			soulList.Add(go);
		}
	}

	public void dropSoul(Vector2 _position)
	{
		GameObject soulToDrop = getPooledSoul();
		// When all souls are active, the drop is skipped with no error.
		if(soulToDrop == null) return;

		// The soul is enabled before it is moved, so any OnEnable on it runs at its old position.
		soulToDrop.SetActive(true);
		soulToDrop.transform.position = _position;
	}

	public GameObject getPooledSoul()
	{
		for(int i =0; i< soulList.Count; i++)
		{
			if(!soulList[i].activeInHierarchy)
			{
				return soulList[i];
			}
		}

		return null;
	}
}
