/*
 * A spinning holder for three orbs that shows between zero and three of them. setToActiveOrbs
 * hides all three, rebuilds the list in orb1 to orb3 order and enables the first _activeOrbs of
 * them.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoulCatcher : MonoBehaviour
{

    public GameObject orb1;
    public GameObject orb2;
    public GameObject orb3;


    List<GameObject> orbsList;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turns clockwise at 300 degrees per second, independent of frame rate.
        this.transform.Rotate(0, 0, -300 * Time.deltaTime);
    }



    public void initList()
    {
        orbsList = new List<GameObject>();
        orbsList.Clear();

        orbsList.Add(this.orb1);
        orbsList.Add(this.orb2);
        orbsList.Add(this.orb3);
    }

    public void setToActiveOrbs(int _activeOrbs)
    {
        deactivate();
        this.initList();

        // _activeOrbs is expected to be between 0 and 3; for example, 2 shows only orb1 and orb2.
        for (int i = 0; i <= _activeOrbs - 1; i++)
        {
            if (orbsList[i])
            {
                orbsList[i].SetActive(true);
            }
        }
    }

    public void activate()
    {
        orb1.SetActive(true);
        orb2.SetActive(true);
        orb3.SetActive(true);
    }

    public void deactivate()
    {
        orb1.SetActive(false);
        orb2.SetActive(false);
        orb3.SetActive(false);
    }

}
