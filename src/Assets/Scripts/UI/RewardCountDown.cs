/*
 * Every frame, sets the button text to a claim prompt once the next reward time has passed, or to
 * the remaining time formatted as hours, minutes and seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardCountDown : MonoBehaviour {

    public Text btnTxt;

    void Start () {
    }
    

    void Update () {
        var calculatedTime = Amanda.GetTimeNextReward();

        if (System.DateTime.UtcNow.CompareTo(calculatedTime) > 0)
        {
            btnTxt.text = "Claim Reward";
        }
        else 
        {
            var time = calculatedTime - System.DateTime.UtcNow;
            btnTxt.text = TimeUtils.FormatTimeSpanToHHMMSS(time);
        }
    }
}
