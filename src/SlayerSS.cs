/*
 * Runs the slayer soul strike: it plays the slayer animation, spawns a ring of cross prefabs whose
 * count and prefab depend on the level, and ends the strike on SoulStrike and SoulStrikeBar 2.5
 * seconds later.
 */
using UnityEngine;

public class SlayerSS : MonoBehaviour
{

    public static SlayerSS Ins;
    public Slayer slayer;
    public const int LEVEL_1 = 1;
    public const int LEVEL_2 = 2;
    public const int LEVEL_3 = 3;

    public GameObject prefabL1;
    public GameObject prefabL2;
    public GameObject prefabL3;

    bool activated = false;

    public int amountLevel1 = 8;
    public int amountLevel2 = 12;
    public int amountLevel3 = 16;

    // Use this for initialization
    void Awake()
    {
        Ins = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ActivateSS(int _level)
    {
        Debug.Log("Activate SS Slayer Level: " + _level);
        
        slayer.PlaySoulStrikeAnim();

        int amount;
        GameObject prefab;

        switch (_level)
        {
            case LEVEL_1:
                amount = amountLevel1;
                prefab = prefabL1;
                break;
            case LEVEL_2:
                amount = amountLevel2;
                prefab = prefabL2;
                break;
            case LEVEL_3:
                amount = amountLevel3;
                prefab = prefabL3;
                break;
            // Unknown levels fall back to the level 1 count but use the level 3 prefab.
            default:
                amount = amountLevel1;
                prefab = prefabL3;
                break;
        }


        // The ring centre is fixed in world space.
        Vector2 enemyPos = new Vector2(0f, 2.8f);

        for (int i = 0; i < amount; i++)
        {
            Vector2 newPos = GetCirclePos(i, enemyPos, 0.8f, amount);


            GameObject go = Instantiate(prefab);
            go.transform.position = newPos;

            // setupCross receives the vector from the cross to the ring centre; for the top cross
            // this is (0, -0.8).
            go.GetComponent<CrossSS>().setupCross(enemyPos - newPos);

            go.SetActive(true);
            
        }

        // Invoke calls EndSS by its name, so renaming EndSS breaks the delayed stop.
        Invoke("EndSS", 2.5f);
        
    }

    private void EndSS()
    {
        SoulStrike.soulStrk.setStopSS();
        SoulStrikeBar.instance.resetBar();
    }

    /// <summary>
    /// Places a point the same way as GetCirclePos, but at a random angle.
    /// </summary>
    private Vector3 RandomCircle(Vector3 center, float radius)
    {
        float ang = Random.value * 360;   
        
        
       Vector3 pos;
       pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
       pos.y = center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
       pos.z = center.z;
     
       return pos;

    }

    /// <summary>
    /// The angle is iter times 360/amount, with sine for x and cosine for y, so iter 0 sits
    /// straight above the centre. For example, with amount 8 and iter 2 the angle is 90 degrees,
    /// which turns centre (0, 2.8) into (0.8, 2.8).
    /// </summary>
    private Vector3 GetCirclePos(int iter, Vector3 center, float radius, int amount)
    {
        float sec = 360f / amount;
        float ang = iter * sec;
        
       Vector3 pos;
       pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
       pos.y = center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
       pos.z = center.z;
       
       return pos;
    }
}
