/*
 * Counts the souls caught since the last resetCount and tracks how many orbs remain.
 */
using UnityEngine;

public class SoulCatcherManager : MonoBehaviour
{
    public static SoulCatcherManager Instance = null;

    int soulCatched = 0;
    /// <summary>
    /// This is static, so the orb count outlives this instance and is shared by all instances.
    /// </summary>
    static int activeOrbs;

    bool haveSoulCatcher;

    void Awake()
    {
        Instance = this;
    }


    public void resetCount()
    {
        soulCatched = 0;
    }

    public void enemySoulCatched()
    {
        soulCatched++;
    }

    public int getSoulCatched()
    {
        return soulCatched;
    }

    public void restartOrbs()
    {
        activeOrbs = 3;
    }

    public int getActiveOrbs()
    {
        return activeOrbs;
    }

    public void setActiveOrbs(int _val)
    {
        activeOrbs = _val;
    }

    public void useOrb()
    {
        // useOrb never takes the count below zero, and a negative value set earlier is clamped to
        // 0 here.
        if (activeOrbs <= 0)
        {
            activeOrbs = 0;
        }
        else
        {
            activeOrbs--;
        }
    }
}
