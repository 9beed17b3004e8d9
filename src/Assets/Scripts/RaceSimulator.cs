/*
 * Produces results for opponents who do not finish on screen. SimulateRacers projects a runner's
 * finish time from its position and speed, SimulateMark draws a mark for field events from stored
 * discipline statistics, and SimulateZombies builds a full ranked result list with the human's
 * real mark among the simulated ones. The static RaceMaster is only set by Start while an event
 * runs, and SimulateRacers needs it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceSimulator : MonoBehaviour {
    private static RaceMaster currentRacer;
    private static DisciplineTimes discTimes;

    // Use this for initialization
    void Start () {
        if (GameMaster.RunningEvent)
        {
            currentRacer = gameObject.GetComponent<RaceMaster>();
        }
    }

    /// <summary>
    /// Adds time still needed to the line to the time already run, e.g. 20 units at speed 5 is 4 s;
    /// with Time.time 30, start 10 and 2 s paused that gives 4 + 18 = 22 s.
    /// </summary>
    public static float SimulateRacers(ZombieState zombie, float raceStarttime, float pausetime)
    {
        float endingTime;
        float distanceTraveled;

        distanceTraveled = Vector2.Distance(new Vector2(zombie.gameObject.transform.position.x, zombie.gameObject.transform.position.y), new Vector2(currentRacer.endingLineX, zombie.gameObject.transform.position.y));
        endingTime = distanceTraveled / zombie.runningBehaviour.currentRunSpeed + Time.time - raceStarttime - pausetime;

        return endingTime;
    }

    /// <summary>
    /// Pole vault returns a pass/fail flag: always 1 before round 3, then 0 with 30% chance.
    /// Distance events return a mark; other modes return -1.
    /// </summary>
    public static float SimulateMark(GameMaster.GameMode gamemode, float humanLastMark , ZombieState[] times, ZombieState me)
    {
        float res = 0;
        discTimes = SaveData.Instance.GetDisciplineTimes((int)gamemode);
        float floor = IAmanager.Instance.disciplinesFloor[(int)gamemode];
        switch (gamemode)
        {
            case GameMaster.GameMode.poleVault:

                if (GameMaster.instance.currentEventMaster.currentRound < 3)
                {
                    return 1;
                }
                else
                {
                    res = UnityEngine.Random.Range(0.0f, 1.0f);
                    res = res < 0.3f ? 0 : 1;
                    return res;
                }

            case GameMaster.GameMode.longJump:
            case GameMaster.GameMode.javelinThrow:
            case GameMaster.GameMode.hammerThrow:
                {

                float mark=0.0f;
                // On the first recorded round the mark falls between 90% of the floor and the
                // average; later it is a random point of the round's difficulty curve times the
                // largest of floor, average, last five and own best.
                if (discTimes.roundCount == 1)
                {
                    mark = UnityEngine.Random.Range(floor * 0.9f, discTimes.getAverageTime());
                }
                else
                {

                    float average = discTimes.getAverageTime();
                    float lastFive = discTimes.getLastFive();
                    float bestMark = me.GetBestTime();
                    float bestOfAll = Mathf.Max(floor, average, lastFive, bestMark);

                    AnimationCurve diff = IAmanager.Instance.IARoundsNotRunningDifficulty[GameMaster.CurrentRaceRoundNumber];
                    float time = UnityEngine.Random.Range(0.0f, 1.0f);
                    mark = diff.Evaluate(time) * bestOfAll;
                }

                return mark;
            }
        }
        return -1;
    }
    
    /// <summary>
    /// Scans the first eight entries for a strictly rising best mark; the result is true only if
    /// the human's best equals the last new maximum, and it stays false when every best is 0 or
    /// less.
    /// </summary>
    public bool isThePlayerIsWinning(ZombieState[] times, ZombieState me)
    {
        float bestAIMarkInThisRound = 0.0f;
        bool res = false;
        for (int i = 0; i < 8; i++)
        {
            float actualMark = times[i].GetBestTime() ; 
            if(actualMark > bestAIMarkInThisRound )
            {
                bestAIMarkInThisRound = actualMark;
                if(me.GetBestTime() == actualMark)
                {
                    res = true;
                }
                else
                { res = false; }
            }
        }
        return res;
    }

    /// <summary>
    /// Gives every name except the human's a fresh simulated mark, keeps the human's mark for the
    /// current round, then sorts ascending and reverses so the highest mark comes first.
    /// </summary>
    public static List<KeyValuePair<ZombieState.ZombieNames,float>> SimulateZombies(GameMaster.GameMode gamemode,ZombieState me,ZombieState[] times)
    {
        List<KeyValuePair<ZombieState.ZombieNames, float>> res = new List<KeyValuePair<ZombieState.ZombieNames, float>>();

        float humanLastMark = me.roundTimes[GameMaster.instance.currentEventMaster.currentRound];

        for (int Index = 0; Index < System.Enum.GetValues(typeof(ZombieState.ZombieNames)).Length; Index++)
        {
            if (me.currentName != (ZombieState.ZombieNames)Index)
            {
                res.Add(new KeyValuePair<ZombieState.ZombieNames, float>((ZombieState.ZombieNames)Index, SimulateMark(gamemode, humanLastMark, times, me)));
            }
            else
            {
                res.Add(new KeyValuePair<ZombieState.ZombieNames, float>(me.currentName, humanLastMark));
            }
        }
        res.Sort((firstPair, nextPair) => firstPair.Value.CompareTo(nextPair.Value));

        res.Reverse();


        return res;
    }
}
