/*
 * UI board that shows a title and one value. Each setter formats the value as text and then pushes
 * both strings to the two Text fields through UpdateUI. Align places the board relative to a saved
 * anchored position: at the centre, at that position, or mirrored across the vertical axis.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DataBoard : MonoBehaviour {

	public Text dataNameText;
	public Text dataText;

	private string dataName;
	private string data;
	public Vector2 defaultLocalPosition;

	public enum DataBoardAlignment{
		Center,
		Normal,
		Opposite
	}

	public bool isActive{
		get{
			return gameObject.activeSelf;
		}
	}

	/// <summary>
	/// Call this before Align; otherwise Align uses the serialized defaultLocalPosition.
	/// </summary>
	public void SavePosition(){
		defaultLocalPosition = GetComponent<RectTransform>().anchoredPosition;
	}

	public void Align(DataBoardAlignment alignment){
		switch(alignment){
		case DataBoardAlignment.Center:
			GetComponent<RectTransform>().anchoredPosition = new Vector2(0, defaultLocalPosition.y);
			break;
		case DataBoardAlignment.Normal:
			GetComponent<RectTransform>().anchoredPosition = new Vector2(defaultLocalPosition.x, defaultLocalPosition.y);
			break;
		case DataBoardAlignment.Opposite:
			// Mirrors horizontally: a saved x of 120 becomes -120, and y is kept.
			GetComponent<RectTransform>().anchoredPosition = new Vector2(-defaultLocalPosition.x, defaultLocalPosition.y);
			break;
		}
	}

	public void Activate(){
		if (gameObject != null && !isActive) {
			gameObject.SetActive (true);
		}
	}

	public void Deactivate(){
		if (gameObject != null && isActive) {
			gameObject.SetActive(false);
		}
	}

	public void ResetData(){
		data = string.Empty;
		UpdateUI ();
	}
	
	public void SetAngle(float angle){
		// N0 rounds and adds culture-specific grouping, so 45.6 becomes "46°".
		data = angle.ToString("N0") + "°";
		UpdateUI ();
	}

	public void SetSpeed(float speed){
		data = speed.ToString("N2") + "m/s";
		UpdateUI ();
	}

	public void SetDistance(float dist){
		data = dist.ToString("N2") + "m";
		UpdateUI ();
	}

	public void SetNumber(float num){
		data = string.Empty+num;
		UpdateUI ();
	}

	public void SetTime(float seconds){
		TimeSpan t = TimeSpan.FromSeconds( seconds );
		// Example: 75.456 s gives "01:15:45". Hours are dropped, and milliseconds are cut to two
		// digits rather than rounded.
		data = string.Format("{0}:{1}:{2}", t.Minutes.ToString("D2"), t.Seconds.ToString("D2"),t.Milliseconds.ToString("D3").Substring(0,2));
		if (seconds > 1.035f && seconds < 1.045f) {
			Log.W(seconds);
			Log.W(data);
			Log.W(t);
		}
		UpdateUI ();
	}
	
	public void SetTitle(string title){
		dataName = title;
		UpdateUI ();
	}

	public void SetText(string text)
	{
		data = text;
		UpdateUI();
	}
	
	/// <summary>
	/// The title stays null until SetTitle is called, so every setter also rewrites it.
	/// </summary>
	private void UpdateUI(){
		dataNameText.text = dataName;
		dataText.text = data;
	}
}
