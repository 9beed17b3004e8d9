/*
 * Looks up starting fitness and nutrition by zombie name, and recharge amounts by enum type, in
 * the stats text resource. Initialize only loads the asset, and each getter decodes the full JSON
 * again before reading one section, so Initialize must come first.
 */
using UnityEngine;
using System.Collections;

public class StatsLoader {

    static TextAsset stats;

    /// <summary>
    /// Member names are used as keys in the NutritionRecharge section through ToString.
    /// </summary>
    public enum NutritionRechargeType{
        Gold,
        Plate,
        Bronze,
        Hour,
        Refill
    }

    /// <summary>
    /// Member names are used as keys in the FitnessRecharge section through ToString.
    /// </summary>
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

    /// <summary>
    /// Returns the raw table for this zombie, or null if the name is absent, since the Hashtable
    /// indexer returns null for a missing key.
    /// </summary>
    public static Hashtable getZombieInitialFitnessValues(string ZombieName)
    {
        bool success = false;
        Hashtable statsJSON = (Hashtable)JSON.JsonDecode(stats.text, ref success);
        Hashtable statsBaseFitness = (Hashtable)statsJSON["BaseFitness"];
        return (Hashtable)statsBaseFitness[ZombieName];
    }

    public static int getZombieInitialNutrtionValues(string ZombieName)
    {
        bool success = false;
        Hashtable statsJSON = (Hashtable)JSON.JsonDecode(stats.text, ref success);
        Hashtable statsBaseNutrition = (Hashtable)statsJSON["BaseNutrition"];
        // A name that is absent from BaseNutrition yields null, which Convert.ToInt32 turns into
        // 0.
        return System.Convert.ToInt32(statsBaseNutrition[ZombieName]);
    }

    public static int getRechargeNutritionValues(NutritionRechargeType type)
    {
        bool success = false;
        Hashtable statsJSON = (Hashtable)JSON.JsonDecode(stats.text, ref success);
        Hashtable statsNutritionRecharge = (Hashtable)statsJSON["NutritionRecharge"];
        return System.Convert.ToInt32(statsNutritionRecharge[type.ToString()]);
    }
    public static int getRechargeFitnessValues(FitnessRechargeType type)
    {
        bool success = false;
        Hashtable statsJSON = (Hashtable)JSON.JsonDecode(stats.text, ref success);
        Hashtable statsFitnessRecharge = (Hashtable)statsJSON["FitnessRecharge"];
        return System.Convert.ToInt32(statsFitnessRecharge[type.ToString()]);
    }
}
