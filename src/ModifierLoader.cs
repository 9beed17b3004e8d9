/*
 * Loads per-discipline stat weights from the modificators text resource into seven static Modifier
 * objects, then uses them to compute a weighted average of a character's four stats. Initialize
 * must run first: it loads the asset that SetDicsiplineModificators parses, and the Modifier
 * fields stay null until that has happened.
 */
using UnityEngine;
using System.Collections;

public class ModifierLoader {

    /// <summary>
    /// Member names match the JSON keys read below, and NormalValuesLoader uses them as keys
    /// through ToString.
    /// </summary>
    public enum DisciplineType
    {
        Race100mts,
        Race110mts,
        Race400mts,
        LongJump,
        VaultJump,
        HammerThrow,
        JavelinThrow
    }

    /// <summary>
    /// Holds the four integer weights read for one discipline.
    /// </summary>
    public class Modifier
    {
        private string name;
        private int vel;
        private int res;
        private int agi;
        private int str;

        public Modifier(string n, int v, int r, int a, int s) 
        {
            name = n;
            vel = v;
            res = r;
            agi = a;
            str = s;
        }

        /// <summary>
        /// Each stat is scaled by its weight's share of the weight sum. For weights 2,1,1,0 and
        /// stats 80,60,40,100 the result is 160/4 + 60/4 + 40/4 + 0 = 65. If all four weights are
        /// zero, the divisions become 0/0f and give NaN.
        /// </summary>
        public float getVMPP(int charVel, int charRes, int charAgi, int charStr)
        {
            int sum = vel + res + agi + str;
            // Each stat-times-weight product is computed in int before the float division.
            return charVel*vel/(float)sum + charRes*res/(float)sum + charAgi*agi/(float)sum + charStr*str/(float)sum;
        }
    }

    /// <summary>
    /// Set by Initialize and read on every SetDicsiplineModificators call.
    /// </summary>
    static TextAsset mods;

    public static Modifier race100mts;
    public static Modifier race110mts;
    public static Modifier race400mts;

    public static Modifier longJump;
    public static Modifier vaultJump;

    public static Modifier hammerThrow;
    public static Modifier javelinThrow;

    public static void Initialize() {
        // A missing asset leaves mods null, which makes mods.text throw in the next call.
        mods = (TextAsset)Resources.Load("modificators");
        SetDicsiplineModificators();
    }

    public static void SetDicsiplineModificators()
    {
        bool success = false;
        // The whole file is decoded on each call, so calling again rebuilds all seven Modifier
        // objects from the current text.
        Hashtable modsJSON = (Hashtable)JSON.JsonDecode (mods.text, ref success);
        // Expected shape: a FirnessModificators object with one entry per discipline, each holding
        // Vel, Res, Agi and Str.
        Hashtable firnessModificators = (Hashtable)modsJSON ["FirnessModificators"];

        Hashtable disciplineModifiers = (Hashtable)firnessModificators ["Race100mts"];
        // If the decoder yields a double, Convert.ToInt32 rounds to even, so 2.5 gives 2 and 3.5
        // gives 4; a missing key yields null, which converts to 0.
        race100mts = new Modifier ("Race100mts", System.Convert.ToInt32(disciplineModifiers["Vel"]), System.Convert.ToInt32(disciplineModifiers["Res"]), System.Convert.ToInt32(disciplineModifiers["Agi"]), System.Convert.ToInt32(disciplineModifiers["Str"]));
        disciplineModifiers = (Hashtable)firnessModificators ["Race110mts"];
        race110mts = new Modifier ("Race110mts", System.Convert.ToInt32(disciplineModifiers["Vel"]), System.Convert.ToInt32(disciplineModifiers["Res"]), System.Convert.ToInt32(disciplineModifiers["Agi"]), System.Convert.ToInt32(disciplineModifiers["Str"]));
        disciplineModifiers = (Hashtable)firnessModificators ["Race400mts"];
        race400mts = new Modifier ("Race400mts", System.Convert.ToInt32(disciplineModifiers["Vel"]), System.Convert.ToInt32(disciplineModifiers["Res"]), System.Convert.ToInt32(disciplineModifiers["Agi"]), System.Convert.ToInt32(disciplineModifiers["Str"]));
        disciplineModifiers = (Hashtable)firnessModificators ["LongJump"];
        longJump = new Modifier ("LongJump", System.Convert.ToInt32(disciplineModifiers["Vel"]), System.Convert.ToInt32(disciplineModifiers["Res"]), System.Convert.ToInt32(disciplineModifiers["Agi"]), System.Convert.ToInt32(disciplineModifiers["Str"]));
        disciplineModifiers = (Hashtable)firnessModificators ["VaultJump"];
        vaultJump = new Modifier ("VaultJump", System.Convert.ToInt32(disciplineModifiers["Vel"]), System.Convert.ToInt32(disciplineModifiers["Res"]), System.Convert.ToInt32(disciplineModifiers["Agi"]), System.Convert.ToInt32(disciplineModifiers["Str"]));
        disciplineModifiers = (Hashtable)firnessModificators ["HammerThrow"];
        hammerThrow = new Modifier ("HammerThrow", System.Convert.ToInt32(disciplineModifiers["Vel"]), System.Convert.ToInt32(disciplineModifiers["Res"]), System.Convert.ToInt32(disciplineModifiers["Agi"]), System.Convert.ToInt32(disciplineModifiers["Str"]));
        disciplineModifiers = (Hashtable)firnessModificators ["JavelinThrow"];
        javelinThrow = new Modifier ("JavelinThrow", System.Convert.ToInt32(disciplineModifiers["Vel"]), System.Convert.ToInt32(disciplineModifiers["Res"]), System.Convert.ToInt32(disciplineModifiers["Agi"]), System.Convert.ToInt32(disciplineModifiers["Str"]));
    }

}
