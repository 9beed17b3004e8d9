using UnityEngine;

/// <summary>
/// Tuning values only, with no behaviour of its own. The 100, 110 and 400 suffixes keep a separate
/// set of values for each sprint distance.
/// </summary>
public class ControlPanel : MonoBehaviour
{
    // Sprint Race
    //100m/110m/400m

    public float cuttime; //para reducir el calculo de la puntuación


    // Curves, Parts
    public AnimationCurve accelerationCurveRunning;
    public AnimationCurve learningCurveRunning;
    // Control Panel
    public float consumeRunningRatio;
    public float acceleration100;
    public float deceleration100;
    public AnimationCurve decelerationCurvePenalty;
    public float maxRunSpeed100;

    public float acceleration110;
    public float jumpPower110;//no ohasemos nada
    public float gravity110;//no ohasemos nada
    public float penalizacionPorGolpe110;
    public float deceleration110;

    public float decelerationDuringJumpInHurdles;
    public AnimationCurve decelerationCurveDuringJumpInHurdles;
    public float maxRunSpeed110;

    public float hurdleJumpDifficulty;

    /// <summary>
    /// The 400 set mirrors the 100 set, so each distance can be tuned without touching the others.
    /// </summary>
    public float acceleration400;
    public float deceleration400;
    public float maxRunSpeed400;


    //::::::::::Running:::::::::::::::

    public float staminaRegen;
    public float staminaConsume;

    public AnimationCurve staminaCurvePenalty;

    public AnimationCurve staminaCurveBar;
    /// <summary>
    /// The curves are authored in the inspector. This class never evaluates them.
    /// </summary>
    public AnimationCurve staminaRegenerationCurveBar;


    // Long Jump
    public float consumeJumpRatio;
    public float jumpPowerLong; // Power applied to velocityX
    public float gravityJump; // Gravity pulling speed down and throwing zombie to the ground
    public AnimationCurve jumpPowerCurve; // Time vs Charge relation
    public float maxRunSpeedJump;
    public float jumpChargeBuildupRate; // How fast the charge gets built
    public AnimationCurve jumpAngleCurve; // Variable depending on zombie and his arm and leg lenght
    public float minLongJumpAngle; // Minimum angle that determines the range of the arc when jumping
    public float maxLongJumpAngle; // Maximum range that determines the range of the arc when jumping

    // Vault
    public float consumeVaultRatio;
    public float vaultPower; // not used anymore but we can implement it aghain
    public float vaultPowerDuration; // Duration of the velocity fall
    public float vaultGravity; // Gravity applied to flying after the impulse
    public float vaultStartPos;   // Where the little girl would place the pole for a jump and where the force vector is placed as default
    public float startJumpPos; 
	public AnimationCurve powerCurveEasy;//jump bar
    public AnimationCurve powerCurveMedium;
    public AnimationCurve powerCurveHard;

    // Throws

    //JAVELIN
    // Velocity that we add when we throw
    public float throwPowerJavelin;
    public float consumeJavelinRatio;
    public float decelerateThrowSpeed;

    ///HAMMER

    // Amount of times that should happen before and in order to throw
    public float consumeHammeRatio;
    public float throwPowerHammer;
    /// <summary>
    /// A whole count of spins, unlike the float thresholds around it.
    /// </summary>
    public int spinsBeforeLock;
    public float hammerAutoFailTime; // Amount of seconds the player must wait after the last spin was made to fail

    // Average constant distance we know using spin velocity to not trigger a fail automatically
    public float hammerDistanceBeforeFail;

    // Rotation speed threshold to start counting spins properly
    public float spinStartSpeedThreshold;
    /// <summary>
    /// Start and fail speeds are separate values, so counting can begin and stop at different
    /// rotation speeds.
    /// </summary>
    public float spinFailSpeedThreshold;

    // Limits in rotation speed
    public float minRotationSpeed;
    public float maxRotationSpeed;

    // What ratio does rotation speed have towards hammer release velocity
    public float rotationToHammerVelocity;
    public float rotationIncrement;
    public float rotationDecrement;
}
