/*
 * Fills this object's Text on enable according to argumentType: the ordinal name of the race
 * master's current round, a run name looked up as run_ plus the round, or the plain locale string.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TextLocalisation : MonoBehaviour {

    
    public enum ArgumentType {
        None,
        RoundName,
        Run
    }
   

    public string localeString;
    public ArgumentType argumentType;

    private float lastUpdateTime = 0;

    private void OnEnable() {
        UpdateText();
    }

    public void UpdateText() {

        string localeStringAux;

        switch (argumentType) {
            case ArgumentType.RoundName:
                // A negative round keeps whatever text is already shown.
                if(GameMaster.instance.raceMaster.getCurrentRound() >= 0)
                    localeStringAux = LocaleLoader.RoundName(GameMaster.instance.raceMaster.getCurrentRound());
                else
                    localeStringAux = GetComponent<Text>().text;
                break;

            case ArgumentType.Run:

                // There is no round check here: round 2 looks up run_2, and round -1 looks up
                // run_-1.
                localeStringAux = LocaleLoader.RunName("run_"+ GameMaster.instance.raceMaster.getCurrentRound());
              
                break;

            default:
                localeStringAux = LocaleLoader.GetString(localeString);
                break;
        }

        GetComponent<Text>().text = localeStringAux;




    }
}
