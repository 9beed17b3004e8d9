/*
 * Records one discipline's results: a running total and count, the best mark, and the five latest
 * marks kept in a ring. Every result goes through addTime. A new best mark is submitted to the
 * leaderboards and checked for the record achievement. The speed helpers divide a distance by a
 * time, and the distance is chosen from GameMaster's current game mode, not from this object's
 * discipline.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;





[System.Serializable]
public class DisciplineTimes
{
    [SerializeField]
	public float lastRoundTime;
    [SerializeField]
	public int roundCount;
    [SerializeField]
	public float totalTimes;
    [SerializeField]
	public float bestTime;
    [SerializeField]
    public DisciplinesEnumerator discipline;

    /// <summary>
    /// A ring of the five latest marks. A slot holding 0 has not been written yet, and getLastFive
    /// skips it.
    /// </summary>
    [SerializeField]
    public float[] lastFiveTimes;
    /// <summary>
    /// The slot that the next mark goes into, from 0 to 5. When it has reached 5, it goes back to 0
    /// before the write.
    /// </summary>
    [SerializeField]
    private int actualTime;
    /// <summary>
    /// Counts marks below 1 in disciplines other than the three track ones. These marks leave every
    /// total untouched.
    /// </summary>
    [SerializeField]
    private int fails;

    /// <summary>
    /// Starts in the same state as the enum overload. The int is cast straight to
    /// DisciplinesEnumerator.
    /// </summary>
    public DisciplineTimes(int i)
    {
        this.lastRoundTime = 0;
        this.totalTimes = 0;
        this.bestTime = 0;
        this.roundCount = 0;
        this.actualTime = 0;
        fails = 0;
        this.lastFiveTimes = new float[5];
        this.discipline = (DisciplinesEnumerator)i;
    }
    public DisciplineTimes(DisciplinesEnumerator i)
    {
        this.lastRoundTime = 0;
        this.totalTimes = 0;
        this.bestTime = 0;
        this.roundCount = 0;
        this.lastFiveTimes = new float[5];
        this.actualTime = 0;
        fails = 0;
        this.discipline = i;
    }

	public void addTime(float newTime){
        // Outside sprint100, sprint400 and hurdling110, a mark below 1 counts only as a fail. The
        // three track events record every time they are given.
        if (discipline != DisciplinesEnumerator.sprint100 && discipline != DisciplinesEnumerator.sprint400 &&
            discipline != DisciplinesEnumerator.hurdling110)
        {
            if (newTime < 1)
            {
                fails++;
            }
            else
            {
                lastRoundTime = newTime;
                totalTimes += newTime;
                roundCount++;
                // Writes the ring. After marks a, b, c, d, e, f the array is f, b, c, d, e and
                // actualTime is 1.
                if (actualTime < 5)
                {
                    lastFiveTimes[actualTime] = newTime;
                    actualTime += 1;
                }
                else
                {
                    actualTime = 0;
                    lastFiveTimes[actualTime] = newTime;
                    actualTime += 1;
                }
                updateBestTime(newTime);
            }

         }
        else{
            lastRoundTime = newTime;
            totalTimes += newTime;
            roundCount++;
            if (actualTime < 5)
            {
                lastFiveTimes[actualTime] = newTime;
                actualTime += 1;
            }
            else
            {
                actualTime = 0;
                lastFiveTimes[actualTime] = newTime;
                actualTime += 1;
            }
            updateBestTime(newTime);
        }
    }

    /// <summary>
    /// Starts from 0, so an array that was never written returns 0.
    /// </summary>
    public float getBestMarkInLastFive()
    {
        float max = 0;
        for (int i = 0; i < lastFiveTimes.Length; i++)
        {
            max = Mathf.Max(max, lastFiveTimes[i]);
        }

        return max;
    }

	/// <summary>
	/// A new best is submitted in thousandths, so 9.58 becomes 9580. HasShareScoreRecently is set
	/// to true or false on every call.
	/// </summary>
	public void updateBestTime(float newTime)
	{
		if (this.shouldUpdateBestTime(newTime)) 
		{
			this.bestTime = newTime;
            LeaderboardsConfigurator.Instance.submitScore(GameMaster.CurrentGameMode, (int)(bestTime * 1000));
            AchievementsConfigurator.Instance.unlockAchievementOlympicRecord(GameMaster.CurrentGameMode, bestTime);
            LeaderboardsConfigurator.Instance.HasShareScoreRecently = true;
        } else
        {
            LeaderboardsConfigurator.Instance.HasShareScoreRecently = false;
        }

    }

	private bool shouldUpdateBestTime(float newTime) 
	{
		
		
		// A zero best means no mark has been kept yet, so the first mark always becomes the best.
		if (this.bestTime == 0)
			return true;

		// During a running event a lower time wins. Otherwise a higher value wins.
		if (GameMaster.RunningEvent)
			return newTime < this.bestTime;

		return newTime > this.bestTime;


    }

    /// <summary>
    /// Averages only the positive slots: 10, 12, 0, 0, 0 gives 11. It returns -1 when no slot is
    /// positive.
    /// </summary>
    public float getLastFive()
    {

        float total = 0;
        int actual = 0;
        for (int i = 0; i < 5; i++)
        {

            if (lastFiveTimes[i] > 0)
            {
                actual++;
                total += lastFiveTimes[i];
            }
        }
        if (actual == 0)
            return -1f;
        else return total / actual;
    }

    /// <summary>
    /// With roundCount 0 the float division gives NaN instead of throwing.
    /// </summary>
    public float getAverageTime()
    {
        return this.totalTimes/this.roundCount;
    }

	public float getAverageSpeed()
	{

        // Modes missing from the switch keep 100. For example, 400 over an average of 50 gives 8.
        // A NaN or zero average fails the > 0 test and gives 0.
        float distance  =100;
        switch (GameMaster.instance.currentGameMode)
        {
            case GameMaster.GameMode.sprint100: distance =100;
                break;
            case GameMaster.GameMode.hurdling110: distance =110;
                break;
            case GameMaster.GameMode.sprint400: distance =400;
                break;
        }

        return (this.getAverageTime() > 0) ? distance/this.getAverageTime() : 0;
	}

    public float getAverageSpeedLastFive()
    {
        float distance = 100;
        switch (GameMaster.instance.currentGameMode)
        {
            case GameMaster.GameMode.sprint100: distance = 100;
                break;
            case GameMaster.GameMode.hurdling110: distance = 110;
                break;
            case GameMaster.GameMode.sprint400: distance = 400;
                break;
        }
        // The -1 from getLastFive fails the > 0 test, so no data gives 0.
        return (this.getLastFive() > 0) ? distance / getLastFive() : 0;
    }

    public float getLastSpeed()
    {
        float distance  =100;
        switch (GameMaster.instance.currentGameMode)
        {
            case GameMaster.GameMode.sprint100: distance =100;
                break;
            case GameMaster.GameMode.hurdling110: distance =110;
                break;
            case GameMaster.GameMode.sprint400: distance =400;
                break;
        }

        // Uses only the latest recorded time, so after no rounds it returns 0.
        return (this.lastRoundTime > 0) ? distance / this.lastRoundTime : 0;
    }
}
