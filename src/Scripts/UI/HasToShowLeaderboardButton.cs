/*
 * Each time it is enabled, shows the leaderboard button only if the configurator reports a
 * recently shared score.
 */
using UnityEngine;
using UnityEngine.UI;

public class HasToShowLeaderboardButton : MonoBehaviour
{
    public Button btnLeaderboard;

    void OnEnable()
    {
        if (LeaderboardsConfigurator.Instance.HasShareScoreRecently)
        { 
            btnLeaderboard.gameObject.SetActive(true);
        }
        else 
        { 
            btnLeaderboard.gameObject.SetActive(false); 
        }
    }
}
