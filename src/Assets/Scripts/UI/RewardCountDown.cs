using UnityEngine;
using UnityEngine.UI;

public class RewardCountDown : MonoBehaviour {

    public Text btnTxt;

    void Start () {
    }
    

    void Update () {
        var calculatedTime = Amanda.GetTimeNextReward();

        if (System.DateTime.Now.CompareTo(calculatedTime) > 0)
        {
            btnTxt.text = "Claim Reward";
        }
        else 
        {
            var time = calculatedTime - System.DateTime.Now;
            btnTxt.text = TimeUtils.FormatTimeSpanToHHMMSS(time);
        }
    }
}
