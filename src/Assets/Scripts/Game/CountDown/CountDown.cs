/*
 * Counts down from totalTime while enabled and shows seconds and hundredths in a child Text. When
 * it reaches zero it stops and invokes timerStopped once. OnEnable resets the time, the text and
 * the finished flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CountDown : MonoBehaviour {

	public delegate void timerStopedEvent();
	public timerStopedEvent timerStopped;
	
	private Text text;

	public int totalTime;
	private float actualTime;

	private bool finished;

	void OnEnable(){
		text = gameObject.GetComponentInChildren<Text> ();
		text.text = totalTime + "";
		actualTime = totalTime;
		finished = false;
	}

	// Update is called once per frame
	void Update () {

		if (!finished) {
			actualTime -= Time.deltaTime;
			if (actualTime <= 0) {
				actualTime = 0;
				endTimer ();
			}
			SetTime (actualTime);
		}
	}

	public void endTimer(){
		stopTimer ();
		// A listener must be registered through registerStopEventListener before time runs out,
		// because the delegate is invoked directly.
		timerStopped ();

	}
	
	public void stopTimer(){
		finished = true;
	}

	public void SetTime(float seconds){
		TimeSpan t = TimeSpan.FromSeconds( seconds );
		// Example: 5.678 s shows "05:67". Only the seconds component is shown, so 65 s shows "05".
		text.text = string.Format("{0}:{1}", t.Seconds.ToString("D2"),t.Milliseconds.ToString("D3").Substring(0,2));
	}

	public bool hasFinished(){
		return finished;
	}

	public void registerStopEventListener(timerStopedEvent ev){
		this.timerStopped += ev;
	}

	/// <summary>
	/// Does not refresh the text or clear finished; OnEnable does that.
	/// </summary>
	public void setTotalTime(int totalTime){
		this.totalTime = totalTime;
		this.actualTime = this.totalTime;
	}
}
