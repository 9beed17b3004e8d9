/*
 * Holds one DisciplineStat for each DisciplinesEnumerator name and sums their points.
 */
using UnityEngine;
using System;





[System.Serializable]
public class DisciplinesStats
{
    [SerializeField]
	public DisciplineStat[] allDisciplines;

	public DisciplinesStats()
	{
		// The array size comes from the enum's name count, so each enum value cast to an int can
		// index it.
		this.allDisciplines = new DisciplineStat[Enum.GetNames(typeof(DisciplinesEnumerator)).Length];

		for (int i=0; i<this.allDisciplines.Length; i++) {
			this.allDisciplines[i] = new DisciplineStat();
		}

	}

	public int getTotalPoints()
	{
		int totalPoints = 0;
		for (int i=0; i<allDisciplines.Length; i++) {
			totalPoints += allDisciplines[i].totalPoints();
		}

		return totalPoints;
	}





}
