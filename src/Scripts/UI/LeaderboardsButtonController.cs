/*
 * Each handler starts a coroutine that submits stored best times and total points, plays a button
 * sound, and opens one leaderboard view. The coroutine spans many frames, so the view opens before
 * the submissions finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.FyberMarketplace.Demo;
using System;

public class LeaderboardsButtonController : MonoBehaviour
{

    public void openGeneralLeaderboard()
    {
        Log.W("Open leaderboard");
        StartCoroutine(sendAllRecords());
        SoundManager.Instance.playButtonSFXAsync();
        LeaderboardsConfigurator.Instance.openGeneralLeadboard();
    }

    public void buttonPressed()
    {
        Log.W("Open leaderboard");
        StartCoroutine(sendAllRecords());
        SoundManager.Instance.playButtonSFXAsync();
        LeaderboardsConfigurator.Instance.openLeadboards();
    }
    public void openAllLeaderboards()
    {
        Log.W("Open leaderboard");
        StartCoroutine(sendAllRecords());
        SoundManager.Instance.playButtonSFXAsync();
        LeaderboardsConfigurator.Instance.openAllLeadboards();
    }
    public void buttonPressedInAwards()
    {
        Log.W("Open leaderboard");
        StartCoroutine(sendAllRecords());
        SoundManager.Instance.playButtonSFXAsync();
        LeaderboardsConfigurator.Instance.openLeadboardsInAwardsScene();
    }

	public IEnumerator sendAllRecords()
	{
		// Starts at 1, skipping the first GameMode value. The index is both a saved discipline
		// index and a GameMode, so both orders must match.
		for (int i = 1; i < Enum.GetNames(typeof(GameMaster.GameMode)).Length; i++ ) 
		{
			// A best time of 0 means no record, and that mode is skipped.
			if(SaveData.Instance.GetDisciplineTimes(i).bestTime!=0)
			{
				// Seconds become truncated milliseconds, so 10.5237 is sent as 10523.
				LeaderboardsConfigurator.Instance.submitScore((GameMaster.GameMode)i, (int)(SaveData.Instance.GetDisciplineTimes(i).bestTime*1000));	
			}
            // The 0.05 s wait follows every mode, even skipped ones.
            yield return new WaitForSeconds(.05f);
        }
		LeaderboardsConfigurator.Instance.submitTotalScore(SaveData.Instance.getTotalPoints());
	}



}
