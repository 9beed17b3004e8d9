/*
 * Counts one discipline's gold, silver and bronze medals and turns them into a medal total and a
 * point total.
 */
using System;


[System.Serializable]
public class DisciplineStat
{
	public int goldMedals;
	public int silverMedals;
	public int bronzeMedals;

	public DisciplineStat()
	{
		this.goldMedals = 0;
		this.silverMedals = 0;
		this.bronzeMedals = 0;
	}


	public int totalMedals(){
		return this.goldMedals + this.silverMedals + this.bronzeMedals;
	}

	/// <summary>
	/// Each medal is weighted by SaveData's per-medal value. For example, 2 gold and 1 bronze give
	/// 2*PointsForGold + PointsForBronze.
	/// </summary>
	public int totalPoints(){
		return (this.goldMedals*SaveData.Instance.PointsForGold) + (this.silverMedals*SaveData.Instance.PointsForSilver) + (this.bronzeMedals*SaveData.Instance.PointsForBronze);
	}
}
