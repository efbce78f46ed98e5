/*
 * Pre-creates totalProjectiles inactive copies of the projectile prefab chosen for the archer
 * soul-strike level and hands them out through getPooledProjectile, which ArcherSSRain calls to
 * spawn its rain.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowSoulStrikePool : MonoBehaviour {

	public static ArrowSoulStrikePool arrowssPool;

    [Header("Projectile types")]
	public GameObject projectileObjArrow;
    public GameObject projectileObjLance;
    public GameObject projectileObjFork;

    public GameObject projectileObj;

    public List<GameObject> projectileeffectList;
	public int totalProjectiles = 500;



	// Use this for initialization
	void Awake () {
		arrowssPool = this;
	}

	void Start () {
        // Levels other than 1 to 3 keep whatever projectileObj was assigned in the Inspector.
        if (WarcherGame.ARCHER_SS_LEVEL == 1)
        {
            projectileObj = projectileObjArrow;
        }
        else if (WarcherGame.ARCHER_SS_LEVEL == 2)
        {
            projectileObj = projectileObjLance;
        }
        else if (WarcherGame.ARCHER_SS_LEVEL == 3)
        {
            projectileObj = projectileObjFork;
        }

		projectileeffectList = new List<GameObject>();
		fillList();
	}

	void OnDestroy()
	{
		arrowssPool= null;
	}

	void fillList()
	{
		for(int i =0; i<totalProjectiles; i++)
		{
			GameObject go = Instantiate(projectileObj);
			if(go != null)
			{
				go.SetActive(false);
				projectileeffectList.Add(go);
			}
		}
	}

	/// <summary>
	/// A linear scan that returns the first inactive copy, or null when every copy is active, so
	/// callers must check the result.
	/// </summary>
	public GameObject getPooledProjectile()
	{
		for(int i =0; i< projectileeffectList.Count; i++)
		{
			if(!projectileeffectList[i].activeInHierarchy)
			{
				return projectileeffectList[i];
			}
		}

		return null;
	}

	void clearList()
	{
		projectileeffectList.Clear();
	}

	void Update()
	{

	}
}
