using B = Build;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Long jump: the runway from x 10 to the board at x 40, the take-off zone the last 4 units before it, the pit
    // behind it (1.8 units a metre, as ZombieState reads the mark); five attempts.
    [Scene("ZO-JumpNewArt")]
    static void LongJump()
    {
        var p = EventScene(GameMaster.GameMode.longJump, 1, true, 5);
        var cp = p.panel;
        cp.consumeJumpRatio = 1; cp.maxRunSpeedJump = 10;
        cp.jumpPowerLong = 1.4f; cp.gravityJump = 8.5f;     // flat out, ~7 m from the board
        cp.jumpPowerCurve = B.Curve(0, 0, 1, 1); cp.jumpAngleCurve = B.Curve(0, 0, 1, 1);
        // The final angle of 22 set below lies inside this range of 15 to 25.
        cp.jumpChargeBuildupRate = 1; cp.minLongJumpAngle = 15; cp.maxLongJumpAngle = 25;
        B.Set(p.players[0].jumpingBehaviour, "finalJumpAngle", 22f);
        B.Set(p.players[0].jumpingBehaviour, "landAnim", 0f);
        // The first child of Start is Start0, the human's start. Moving it to x 10 gives a 30-unit
        // runway to the board.
        p.start.transform.GetChild(0).position = new Vector3(10, -1, 0);
        Rename(p.uiManager.dataBoardLeft, "DistanceBoard");

        var board = B.Obj("Board", p.track, 40, -1);
        var dust = B.Add<ParticleSystem>(B.Obj("Dust", p.track, 40, -1));
        B.Add<ParticleSystemRenderer>(dust.gameObject);
        // The legal distance of 40 is the board's x. A charge distance of 4 makes the take-off
        // zone run from x 36 to 40. Five rounds match the five passed to EventScene.
        B.Add<LongJumpMaster>(p.master, ("legalJumpDistance", 40f), ("chargeDistance", 4f), ("slowMotionTimeScale", 0.5f), ("jumpLaneLength", 40f),
            ("fixture", p.single), ("dust", dust), ("ZombieFall", board.transform), ("matchRounds", 5), ("maxFailures", 3), ("cp", p.panel),
            ("faultSounds", p.raceMaster.faultSounds));
    }

    // Pole vault: the run from x 10, the pole lowered at x 28, the take-off zone from x 31 to the plant at 34.5, the bar
    // at x 40 (its height from the hips' level, y 0) and the mat; one height a round, three faults at a height end it.
    [Scene("pole")]
    static void PoleVault()
    {
        // There is one round per entry in Heights.heights, and three faults are allowed.
        var p = EventScene(GameMaster.GameMode.poleVault, 1, true, Heights.heights.Length, 3);
        var cp = p.panel;
        cp.consumeVaultRatio = 1; cp.vaultPower = 1; cp.vaultPowerDuration = 1f; cp.vaultGravity = 12;
        // The pole comes down at x 28, and the take-off zone starts at x 31.
        cp.vaultStartPos = 28; cp.startJumpPos = 31;
        // the power bar: full after ~1 s of holding (later heights: a shorter peak)
        cp.powerCurveEasy = B.Curve(0, 0, 0.5f, 0.6f, 1, 1, 1.5f, 0.7f, 2, 0.4f, 5, 0.2f);
        cp.powerCurveMedium = B.Curve(0, 0, 0.8f, 1, 1.2f, 0.6f, 2, 0.3f, 5, 0.2f);
        cp.powerCurveHard = B.Curve(0, 0, 0.7f, 1, 1, 0.5f, 5, 0.1f);
        p.start.transform.GetChild(0).position = new Vector3(10, -1, 0);
        Rename(p.uiManager.dataBoardLeft, "HeightBoard");

        var human = p.players[0];
        var go = human.gameObject;
        B.Set(human.runningBehaviour, "minRunSpeed", 3f);
        var hips = B.Obj("Hips", go);
        // The hips sit one unit above the feet.
        hips.transform.localPosition = new Vector3(0, 1, 0);
        hips.tag = "ThrowObjet";            // what knocks the bar
        B.Add<BoxCollider2D>(hips, ("size", new Vector2(0.4f, 0.4f)));
        var pit = B.Obj("Pit", p.track, 40, 0);
        var mat = B.Obj("Mat", pit, 42, -1);
        var vault = B.Add<ZombieVault>(go, ("boxCollider", go.GetComponent<BoxCollider2D>()), ("polePrefabMecanim", Pole("PoleMecanim", p.prefabs)),
            ("polePrefabPhys", Pole("PolePhys", p.prefabs)), ("jumpDirection", new Vector2(0.2f, 1)), ("runToJumpMultiplier", 1.15f),
            ("zombiePlace", go.transform), ("stop", mat.transform));
        B.Set(human, "vaultingBehaviour", vault);

        var standards = B.Obj("Standards", pit);
        // The standards are stretched twice as wide in x.
        standards.transform.localScale = new Vector3(2, 1, 1);
        var holder = B.Obj("BarHolder", pit);
        var bar = B.Obj("Bar", holder);
        B.Add<Rigidbody2D>(bar, ("isKinematic", true));
        // The bar is a trigger, so touching it reports contact without pushing the body.
        var box = B.Add<BoxCollider2D>(bar, ("isTrigger", true), ("size", new Vector2(0.2f, 0.2f)));
        var vaultBar = B.Add<VaultBar>(bar, ("audioSource", B.Sound("BarFalls", bar)));

        // the fixture's heights table (a row for each of the first ten heights, in a scroll view) and the skip button
        var table = B.UI<ScrollRect>("HeightsTable", p.single.marksWindow);
        // The table has ten rows.
        var rows = new Text[10];
        for (int i = 0; i < rows.Length; i++) rows[i] = B.Text("Height" + (i + 1), table.gameObject);
        var heights = B.Add<fixtureHeights>(table.gameObject, ("rows", rows));
        var skip = B.Add<SkipRound>(p.single.midGame, ("skipButton", B.UI<Button>("SkipButton", p.single.midGame).gameObject));

        var master = B.Add<PoleVaultMaster>(p.master, ("laneLength", 40f), ("poleAnchorDistance", 6f), ("heightAdjusterRatio", 0.1f),
            ("startingHeight", 1f), ("heightIncrement", 0.2f), ("slowMotionTimeScale", 0.5f), ("floorHeight", -1f), ("vaultBar", holder.transform),
            ("heightAdjusters", standards.transform), ("skiper", skip), ("fixtureheights", heights), ("scroller", table), ("playerOffSet", hips.transform),
            ("matchRounds", Heights.heights.Length), ("maxFailures", 3), ("cp", p.panel), ("faultSounds", p.raceMaster.faultSounds));
        // The bar's ZombieBar links the master, the bar and the human vaulter.
        B.Add<ZombieBar>(bar, ("poleMaster", master), ("vaultBar", vaultBar), ("boxi", box), ("pole", human));
    }

    // The pole left behind: a falling body (the one let go in the air) or the one dropped when running through.
    static GameObject Pole(string name, GameObject prefabs)
    {
        var pole = B.Obj(name, prefabs);
        // Only PolePhys is a dynamic body that falls under gravity. PoleMecanim stays kinematic,
        // driven by its Animator.
        B.Add<Rigidbody2D>(pole, ("isKinematic", name != "PolePhys"));
        B.Add<Animator>(pole);
        B.Add<SpriteRenderer>(B.Obj("PoleArt", pole));
        B.Add<PoleBehaviour>(pole);
        return pole;
    }

    // The HUD's left board shows the event's own figure, named after it.
    static void Rename(DataBoard board, string name)
    {
        // Only the names change; the board's text is written by the event's master.
        board.gameObject.name = name;
        board.dataNameText.gameObject.name = name + " title";
        board.dataText.gameObject.name = name + " value";
    }
}
