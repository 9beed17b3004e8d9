/*
 * Shows the one round banner that matches the human player's current round each time the object is
 * enabled.
 */
using UnityEngine;

public class fullfixture : MonoBehaviour
{

    public GameObject roundBase;
    public GameObject lastChance;
    public GameObject semiFinal;
    public GameObject grandFinalSemi;

    /// <summary>
    /// Hides all banners at once and picks the new one 0.01 s later through Invoke rather than in
    /// the same call.
    /// </summary>
    public void OnEnable()
    {
        resetBg();
        Invoke("SetCurrentFixture", 0.01f);
    }

    /// <summary>
    /// Rounds 0 to 3 map to roundBase, lastChance, semiFinal and grandFinalSemi; any other round
    /// leaves all four hidden. It only activates, so resetBg must run first.
    /// </summary>
    public void SetCurrentFixture()
    {
        switch (GameMaster.instance.GetHumanPlayer().currentRound)
        {
            case 0:
                roundBase.SetActive(true);
                break;
            case 1:
                lastChance.SetActive(true);
                break;
            case 2:
                semiFinal.SetActive(true);
                break;
            case 3:
                grandFinalSemi.SetActive(true);
                break;
        }
    }

    public void resetBg() {
        roundBase.SetActive(false);
        lastChance.SetActive(false);
        semiFinal.SetActive(false);
        grandFinalSemi.SetActive(false);

    }
}
