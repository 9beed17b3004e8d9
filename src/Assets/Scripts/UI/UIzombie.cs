/*
 * One ranking row with face, flag, name and clock text, filled by zombieController, plus a
 * highlight that can be toggled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIzombie : MonoBehaviour {

	public Image zombieFace;
	public Image flag;
	public GameObject hightlight;
	public Text name;
	public Text clock;


	public void setName(string _name){
		name.text = _name;
	}
	
	public void setFace(Image _zombieFace){
		zombieFace.sprite = _zombieFace.sprite;
	}
	
	/// <summary>
	/// Shows two decimals under the current culture's format, e.g. 12.345f becomes "12.35" where a
	/// dot is the decimal mark.
	/// </summary>
	public void setTime(float _time){
		clock.text = _time.ToString("N2");
	}
    /// <summary>
    /// -1 shows a dash; any other int is shown as is.
    /// </summary>
    public void setTime(int pos){
        if (pos == -1)
        {
            clock.text ="-";
        }
        else {
            clock.text = pos.ToString();
        }
		
	}
	
	public void changeFlag(Image goldenFlag){
		flag.sprite = goldenFlag.sprite;
	}

    public void highlightMe()
    {
        hightlight.gameObject.SetActive(true);
    }
    public void shutdownMe()
    {
        hightlight.gameObject.SetActive(false);
    }


}
