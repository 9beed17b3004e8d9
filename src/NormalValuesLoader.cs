/*
 * Reads one base value per discipline from the normalValues text resource into static fields.
 * Initialize loads the asset and then calls GetNormalDsciplineValue once per discipline, and each
 * call decodes the whole JSON again.
 */
using UnityEngine;
using System.Collections;

public class NormalValuesLoader {

    static TextAsset values;

    public static float race100MtsVelocity;
    public static float race110MtsVelocity;
    public static float race400MtsVelocity;

    public static float longJumpDistance;
    public static float vaultJumpHeight;

    public static float javelinThrowDistance;
    public static float hammerThrowDistance;

    public static void Initialize() {
        values = (TextAsset)Resources.Load("normalValues");
        race100MtsVelocity = GetNormalDsciplineValue(ModifierLoader.DisciplineType.Race100mts);
        race110MtsVelocity = GetNormalDsciplineValue(ModifierLoader.DisciplineType.Race110mts);
        race400MtsVelocity = GetNormalDsciplineValue(ModifierLoader.DisciplineType.Race400mts);
        longJumpDistance = GetNormalDsciplineValue(ModifierLoader.DisciplineType.LongJump);
        vaultJumpHeight = GetNormalDsciplineValue(ModifierLoader.DisciplineType.VaultJump);
        javelinThrowDistance = GetNormalDsciplineValue(ModifierLoader.DisciplineType.JavelinThrow);
        hammerThrowDistance = GetNormalDsciplineValue(ModifierLoader.DisciplineType.HammerThrow);
    }

    /// <summary>
    /// Reads DisciplineNormalValues, then the entry named after the enum member, then its
    /// BaseValue; for example, LongJump reads the LongJump entry.
    /// </summary>
    public static float GetNormalDsciplineValue(ModifierLoader.DisciplineType discipline)
    {
        bool success = false;
        // Needs values to have been loaded by Initialize; otherwise values.text throws.
        Hashtable valsJSON = (Hashtable)JSON.JsonDecode(values.text, ref success);
        Hashtable valsDiscHash = (Hashtable)valsJSON["DisciplineNormalValues"];
        Hashtable valsDiscHashAux = (Hashtable)valsDiscHash[discipline.ToString()];

        return System.Convert.ToSingle(valsDiscHashAux["BaseValue"]);
    }
}
