/*
 * Holds the player's profile as static state and turns the zombie's fitness stats into one
 * performance value per discipline. Initialize must run first: it loads the stat, modifier and
 * normal-value tables and creates the zombie. SetInitialAttrValues then reads nutrition and the
 * four attributes for that character. SetDisciplinePerformances works out a nutrition penalty and
 * scales each discipline's combined stat value by it. It then maps the result through a cubic
 * curve and multiplies that by the discipline's normal value.
 */
using UnityEngine;
using System.Collections;

public class ProfileData
{
	//Datos del toke ID
	public static long id = 0;

	public static string playerName;

	public static Zombie zombie;

	/// <summary>
	/// Set only from the stat tables. It drives the penalty curve in UpdateFitnessPenalty.
	/// </summary>
	static private int nutrition;

	/// <summary>
	/// Stays 0 until UpdateFitnessPenalty runs. Until then, ApplyNutrition returns 0.
	/// </summary>
	public static float performancePenalty;

	public static float race100MtsP;
	public static float race110MtsP;
	public static float race400MtsP;
	public static float longJumpMtsP;
	public static float vaultJumpMtsP;
	public static float javelinMtsP;
	public static float hammerMtsP;

	public static void Initialize()
	{
		StatsLoader.Initialize();
		ModifierLoader.Initialize();
		NormalValuesLoader.Initialize();

		ProfileData.zombie = new Zombie(Zombie.ZombieChars.Char1);
	}

	public static void SetInitialAttrValues()
	{
		ProfileData.nutrition = StatsLoader.getZombieInitialNutrtionValues(ProfileData.zombie.zombieChar.ToString());

		Hashtable fitnesValues = StatsLoader.getZombieInitialFitnessValues(ProfileData.zombie.zombieChar.ToString());

		ProfileData.zombie.agility = System.Convert.ToInt32(fitnesValues["Agi"]);
		ProfileData.zombie.velocity = System.Convert.ToInt32(fitnesValues["Vel"]);
		ProfileData.zombie.resistence = System.Convert.ToInt32(fitnesValues["Res"]);
		ProfileData.zombie.strength = System.Convert.ToInt32(fitnesValues["Str"]);
	}

	public static void SetDisciplinePerformances()
	{
		// This must come first, because every ApplyNutrition call below reads the penalty it sets.
		UpdateFitnessPenalty();

		ProfileData.race100MtsP = NormalValuesLoader.race100MtsVelocity * ApplyPerformanceModifier(ApplyNutrition(ModifierLoader.race100mts.getVMPP(ProfileData.zombie.velocity, ProfileData.zombie.resistence, ProfileData.zombie.agility, ProfileData.zombie.strength)));
		ProfileData.race110MtsP = NormalValuesLoader.race110MtsVelocity * ApplyPerformanceModifier(ApplyNutrition(ModifierLoader.race110mts.getVMPP(ProfileData.zombie.velocity, ProfileData.zombie.resistence, ProfileData.zombie.agility, ProfileData.zombie.strength)));
		ProfileData.race400MtsP = NormalValuesLoader.race400MtsVelocity * ApplyPerformanceModifier(ApplyNutrition(ModifierLoader.race400mts.getVMPP(ProfileData.zombie.velocity, ProfileData.zombie.resistence, ProfileData.zombie.agility, ProfileData.zombie.strength)));
		ProfileData.longJumpMtsP = NormalValuesLoader.longJumpDistance * ApplyPerformanceModifier(ApplyNutrition(ModifierLoader.longJump.getVMPP(ProfileData.zombie.velocity, ProfileData.zombie.resistence, ProfileData.zombie.agility, ProfileData.zombie.strength)));
		ProfileData.vaultJumpMtsP = NormalValuesLoader.vaultJumpHeight * ApplyPerformanceModifier(ApplyNutrition(ModifierLoader.vaultJump.getVMPP(ProfileData.zombie.velocity, ProfileData.zombie.resistence, ProfileData.zombie.agility, ProfileData.zombie.strength)));
		ProfileData.javelinMtsP = NormalValuesLoader.javelinThrowDistance * ApplyPerformanceModifier(ApplyNutrition(ModifierLoader.javelinThrow.getVMPP(ProfileData.zombie.velocity, ProfileData.zombie.resistence, ProfileData.zombie.agility, ProfileData.zombie.strength)));
		ProfileData.hammerMtsP = NormalValuesLoader.hammerThrowDistance * ApplyPerformanceModifier(ApplyNutrition(ModifierLoader.hammerThrow.getVMPP(ProfileData.zombie.velocity, ProfileData.zombie.resistence, ProfileData.zombie.agility, ProfileData.zombie.strength)));
	}

	public static float ApplyPerformanceModifier(float vmppf)
	{
		// Cubic curve. For an input of 100: 2.457 - 5.038 + 3.8 + 0.068 = 1.287.
		float a = Mathf.Pow(vmppf, 3) * 0.000002457f;
		float b = Mathf.Pow(vmppf, 2) *-0.0005038f;
		float c = vmppf * 0.038f;

		return a + b + c + 0.068f;
	}

	public static float ApplyNutrition(float vmpp)
	{
		return performancePenalty * vmpp;
	}

	public static void UpdateFitnessPenalty()
	{
		// Cubic in nutrition. A nutrition of 0 gives 0.87, and 50 gives about -0.271 + 1.177 - 1.7
		// + 0.87 = 0.076.
		float a = Mathf.Pow(nutrition, 3) * -0.000002168f;
		float b = Mathf.Pow(nutrition, 2) * 0.0004707f;
		float c = nutrition * -0.034f;

		performancePenalty = a + b + c + 0.87f;
	}
}
