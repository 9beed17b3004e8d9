using UnityEngine;
using System.Collections;

public class StatsLoader {

    static TextAsset stats;

    public enum NutritionRechargeType{
        Gold,
        Plate,
        Bronze,
        Hour,
        Refill
    }

    public enum FitnessRechargeType
    {
        Training,
        Race,
        Pack1,
        Pack2,
        Pack3
    }

    public static void Initialize() {
        stats = (TextAsset)Resources.Load("stats");
    }

    public static Hashtable getZombieInitialFitnessValues(string ZombieName)
    {
        bool success = false;
        Hashtable statsJSON = (Hashtable)JSON.JsonDecode(stats.text, ref success);
        Hashtable statsBaseFitness = (Hashtable)statsJSON["BaseFitness"];
        Hashtable zombieStats = (Hashtable)statsBaseFitness[ZombieName];
        return zombieStats;
    }

    public static int getZombieInitialNutrtionValues(string ZombieName)
    {
        bool success = false;
        Hashtable statsJSON = (Hashtable)JSON.JsonDecode(stats.text, ref success);
        Hashtable statsBaseFitness = (Hashtable)statsJSON["BaseNutrition"];
        int nut = System.Convert.ToInt32(statsBaseFitness[ZombieName]);
        return nut;
    }

    public static int getRechargeNutritionValues(NutritionRechargeType type)
    {
        bool success = false;
        Hashtable statsJSON = (Hashtable)JSON.JsonDecode(stats.text, ref success);
        Hashtable statsBaseFitness = (Hashtable)statsJSON["NutritionRecharge"];
        int nut = System.Convert.ToInt32(statsBaseFitness[type.ToString()]);
        return nut;
    }
    public static int getRechargeFitnessValues(FitnessRechargeType type)
    {
        bool success = false;
        Hashtable statsJSON = (Hashtable)JSON.JsonDecode(stats.text, ref success);
        Hashtable statsBaseFitness = (Hashtable)statsJSON["FitnessRecharge"];
        int nut = System.Convert.ToInt32(statsBaseFitness[type.ToString()]);
        return nut;
    }
}
