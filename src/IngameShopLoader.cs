/*
 * Decides which of four character shop objects is shown; this runs once from Awake and again
 * whenever loadAll or activateHeroShop is called. In test mode the character comes from
 * TestConfigLoader and only the other three shops are hidden. Otherwise every child is hidden
 * first and the shop for WarcherGame.characterSelected is enabled again. The static inShopLoader
 * gives other scripts access and is cleared on destroy.
 */
using UnityEngine;

public class IngameShopLoader : MonoBehaviour
{
    public static IngameShopLoader inShopLoader;
    public GameObject archerShop;
    public GameObject wizardShop;
    public GameObject knightShop;
    public GameObject slayerShop;

    /// <summary>
    /// loadAll overwrites both defaults with values from TestConfigLoader.
    /// </summary>
    bool testMode = true;
    int charSelected = 1;

    private void Awake()
    {
        inShopLoader = this;
        loadAll();
    }

    public void loadAll()
    {
        // TestConfigLoader.testConf must already be assigned when this Awake runs, or this line
        // throws.
        testMode = TestConfigLoader.testConf.getTestMode();
        charSelected = TestConfigLoader.testConf.getCharacterSelected();

        if (testMode)
        {
            // The selected character's own shop keeps whatever active state the scene gave it, and
            // a value that matches no character changes nothing.
            if (charSelected == WarcherGame.ARCHER)
            {
                // In test mode any shop reference may be unassigned; an unassigned one is simply
                // skipped.
                if (wizardShop != null)
                {
                    wizardShop.SetActive(false);
                }
                if (knightShop != null)
                {
                    knightShop.SetActive(false);
                }
                if (slayerShop != null)
                {
                    slayerShop.SetActive(false);
                }
            }
            else if (charSelected == WarcherGame.WIZARD)
            {
                if (archerShop != null)
                {
                    archerShop.SetActive(false);
                }
                if (knightShop != null)
                {
                    knightShop.SetActive(false);
                }
                if (slayerShop != null)
                {
                    slayerShop.SetActive(false);
                }
            }
            else if (charSelected == WarcherGame.KNIGHT)
            {
                if (archerShop != null)
                {
                    archerShop.SetActive(false);
                }
                if (wizardShop != null)
                {
                    wizardShop.SetActive(false);
                }
                if (slayerShop != null)
                {
                    slayerShop.SetActive(false);
                }
            }
            else if (charSelected == WarcherGame.SLAYER)
            {
                if (archerShop != null)
                {
                    archerShop.SetActive(false);
                }
                if (wizardShop != null)
                {
                    wizardShop.SetActive(false);
                }
                if (knightShop != null)
                {
                    knightShop.SetActive(false);
                }
            }

        }
        else
        {

            // Because every child is hidden first, any other child objects also stay off, and if
            // characterSelected matches no character all shops stay hidden.
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }

            if (WarcherGame.characterSelected == WarcherGame.ARCHER)
            {
                // Unlike test mode, these branches have no null checks, so all four shop
                // references must be assigned.
                archerShop.SetActive(true);
                wizardShop.SetActive(false);
                knightShop.SetActive(false);
                slayerShop.SetActive(false);
            }
            else if (WarcherGame.characterSelected == WarcherGame.WIZARD)
            {
                archerShop.SetActive(false);
                wizardShop.SetActive(true);
                knightShop.SetActive(false);
                slayerShop.SetActive(false);
            }
            else if (WarcherGame.characterSelected == WarcherGame.KNIGHT)
            {
                archerShop.SetActive(false);
                wizardShop.SetActive(false);
                knightShop.SetActive(true);
                slayerShop.SetActive(false);
            }
            else if (WarcherGame.characterSelected == WarcherGame.SLAYER)
            {
                archerShop.SetActive(false);
                wizardShop.SetActive(false);
                knightShop.SetActive(false);
                slayerShop.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Each shop is active exactly when its id equals _hero, so an unknown id hides all four; for
    /// example, passing WarcherGame.KNIGHT shows only knightShop.
    /// </summary>
    public void activateHeroShop(int _hero)
    {
        archerShop.SetActive(_hero == WarcherGame.ARCHER);
        wizardShop.SetActive(_hero == WarcherGame.WIZARD);
        knightShop.SetActive(_hero == WarcherGame.KNIGHT);
        slayerShop.SetActive(_hero == WarcherGame.SLAYER);
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        inShopLoader = null;
    }
}
