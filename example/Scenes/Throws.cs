/*
 * Builds the javelin and hammer event scenes on the parts EventScene returns. Thrower adds the two
 * hands under the player's skeleton and a ZombieThrow. Thrown then builds the thrown object, finds
 * those hands by name and takes the player's position. Thrower must therefore run before Thrown.
 * The object is then set on both the ZombieThrow and the camera follow, and the event's master is
 * added last.
 */
using B = Build;
using UnityEngine;

public static partial class Scenes
{
    // Javelin: the run-up from x -3, the throwing line at x 30 (JavelinMaster's), birds over the field.
    [Scene("ZO-javaline")]
    static void Javelin()
    {
        var p = EventScene(GameMaster.GameMode.javelinThrow, 1, true);
        var cp = p.panel;
        cp.throwPowerJavelin = 4.5f; cp.consumeJavelinRatio = 1; cp.decelerateThrowSpeed = 3;
        // The javelin throw uses a 0.25 delay; the hammer passes 0.
        var zombie = Thrower(p, 0.25f);
        var javelin = Thrown("Javelin", ThrownObjectBehaviour.ThrownObjectType.Javelin, zombie);
        B.Set(zombie, "javelin", javelin);
        B.Set(p.cameraFollow, "javelinTarget", javelin.transform);
        var birds = new bird[3];
        // The birds' positions as x, y pairs. Bird i reads at[2i] and at[2i+1], so Bird1 sits at
        // (50, 4.8).
        float[] at = { 40, 2, 50, 4.8f, 85, 9 };
        for (int i = 0; i < birds.Length; i++)
        {
            var go = B.Obj("Bird" + i, p.track, at[2 * i], at[2 * i + 1]);
            // A kinematic trigger box: the bird reacts to overlaps without being pushed by
            // physics.
            B.Add<Rigidbody2D>(go, ("isKinematic", true));
            B.Add<BoxCollider2D>(go, ("isTrigger", true), ("size", new Vector2(0.8f, 0.6f)));
            B.Add<Animator>(go);
            go.AddComponent<AudioSource>();
            birds[i] = B.Add<bird>(go, ("force", new Vector2(2, 3)));
        }
        B.Add<JavelinMaster>(p.master, ("birds", birds), ("chargeDistance", 8f), ("slowMotionTimeScale", 0.8f),
            ("matchRounds", 3), ("maxFailures", 3), ("cp", p.panel), ("faultSounds", p.raceMaster.faultSounds));
    }

    // Hammer: the circle at x 1.5, the sector's line at x 4 (HammerMaster's), the spin poses the ZombieSpinner shows.
    [Scene("ZO-Hammer")]
    static void Hammer()
    {
        var p = EventScene(GameMaster.GameMode.hammerThrow, 1, true);
        var cp = p.panel;
        cp.consumeHammeRatio = 1; cp.throwPowerHammer = 1; cp.spinsBeforeLock = 3;
        cp.hammerAutoFailTime = 4; cp.hammerDistanceBeforeFail = 2;
        cp.spinStartSpeedThreshold = 0.35f; cp.spinFailSpeedThreshold = 0.2f;
        cp.minRotationSpeed = 100; cp.maxRotationSpeed = 1000; cp.rotationIncrement = 90; cp.rotationDecrement = 200;
        cp.rotationToHammerVelocity = 0.04f;
        p.start.transform.GetChild(0).position = new Vector3(1.5f, -1, 0);
        var zombie = Thrower(p, 0);
        var hammer = Thrown("Hammer", ThrownObjectBehaviour.ThrownObjectType.Hammer, zombie);
        B.Add<Animator>(hammer.gameObject);
        B.Set(zombie, "hammer", hammer);
        B.Set(p.cameraFollow, "hammerTarget", hammer.transform);
        var spinner = B.Obj("HammerSpinner", zombie.gameObject);
        // Four poses at thresholds 0, 90, 180 and 270. In "SpinPose" + i * 90 the product is taken
        // before the string join, so the names read SpinPose0 through SpinPose270.
        var keys = new SpinnerKey[4];
        for (int i = 0; i < 4; i++)
        {
            var pose = B.Obj("SpinPose" + i * 90, spinner);
            B.Add<SpriteRenderer>(pose);
            keys[i] = new SpinnerKey { threshold = i * 90, gameObject = pose };
        }
        B.Add<ZombieSpinner>(spinner, ("throwBehaviour", zombie), ("keys", keys));
        B.Add<HammerMaster>(p.master, ("slowMotionTimeScale", 0.8f), ("matchRounds", 3), ("maxFailures", 3), ("cp", p.panel),
            ("faultSounds", p.raceMaster.faultSounds));
    }

    // The player's throwing behaviour, with the hands that hold the javelin (on the skeleton).
    static ZombieThrow Thrower(EventParts p, float throwDelay)
    {
        var state = p.players[0];
        // The hands are parented to the animator's object, because that is where Thrown looks for
        // them.
        var skeleton = state.zombieAnimator.gameObject;
        B.Obj("LeftHand", skeleton).transform.localPosition = new Vector3(0.2f, 1.1f, 0);
        B.Obj("RightHand", skeleton).transform.localPosition = new Vector3(0.3f, 1.2f, 0);
        var t = B.Add<ZombieThrow>(state.gameObject, ("javelinThrowDelay", throwDelay), ("minThrowAngle", 0f), ("maxThrowAngle", 90f),
            ("throwAngleIncreaseRate", 1f));
        // The state's throwingBehaviour is set through B.Set to this ZombieThrow.
        B.Set(state, "throwingBehaviour", t);
        return t;
    }

    // A javelin or hammer: its sprite, trigger box (birds look for the tag), dust at its tip and tail.
    static ThrownObjectBehaviour Thrown(string name, ThrownObjectBehaviour.ThrownObjectType type, ZombieThrow zombie)
    {
        // The ThrowObjet tag is the same one the pole vault gives the hips. The object starts at
        // the thrower's position, so Thrower must have run first.
        var go = B.Obj(name, null, "ThrowObjet");
        go.transform.position = zombie.transform.position;
        var sprite = B.Add<SpriteRenderer>(go);
        // The box is 2.6 wide for the javelin and 0.4 for anything else, here the hammer.
        B.Add<BoxCollider2D>(go, ("isTrigger", true), ("size", new Vector2(type == ThrownObjectBehaviour.ThrownObjectType.Javelin ? 2.6f : 0.4f, 0.3f)));
        var front = B.Add<ParticleSystem>(B.Obj("DustFront", go), ("duration", 1f));
        var back = B.Add<ParticleSystem>(B.Obj("DustBack", go), ("duration", 1f));
        // Transform.Find by a plain name searches direct children only, which is where Thrower put
        // LeftHand and RightHand.
        var hands = zombie.GetComponent<ZombieState>().zombieAnimator.transform;
        // Both the right-hand slot and grabTarget point to the same right hand.
        return B.Add<ThrownObjectBehaviour>(go, ("objectType", type), ("LeftHand", hands.Find("LeftHand")), ("RightHand", hands.Find("RightHand")),
            ("grabTarget", hands.Find("RightHand")),
            ("grabOffset", new Vector2(0, 0.1f)), ("grabAngle", 30f), ("gravity", -9.8f), ("zCorrection", 1f), ("zTarget", 0f),
            ("minLandHeight", -1.2f), ("maxLandHeight", -0.8f), ("dust_front", front), ("dust_back", back),
            ("childRenderers", new Renderer[] { sprite }));
    }
}
