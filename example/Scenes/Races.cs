/*
 * Builds the three running events from one scene name. EventScene supplies the track, the four
 * players and the follow camera. Then come the 110 m hurdles, three stand sprites under
 * StandsParralax, a trees prop and a sky tied to the camera.
 */
using B = Build;
using UnityEngine;

public static partial class Scenes
{
    // The running events: four runners on a straight track (the player and three rivals), hurdles in each lane
    // for the 110 m, the stands and props that scroll behind them.
    [Scene("ZO-100")]
    [Scene("ZO-110")]
    [Scene("ZO-400")]
    static void Race(string name)
    {
        // Any name other than ZO-100 or ZO-110 falls to the 400 m.
        var mode = name == "ZO-100" ? GameMaster.GameMode.sprint100 : name == "ZO-110" ? GameMaster.GameMode.hurdling110 : GameMaster.GameMode.sprint400;
        var p = EventScene(mode, 4, false);
        if (mode == GameMaster.GameMode.hurdling110)
            for (int lane = 0; lane < 4; lane++)
                for (int i = 0; i < 10; i++)
                {
                    // Ten hurdles per lane sit at x = 13.72 + 9.14 i, so the last is at 95.98,
                    // each on its runner's own y.
                    var hurdle = B.Obj("Hurdle" + lane + "-" + i, p.track, 13.72f + 9.14f * i, p.players[lane].transform.position.y);
                    B.Add<BoxCollider2D>(hurdle, ("isTrigger", true), ("size", new Vector2(0.4f, 1)), ("offset", new Vector2(0, 0.5f)));
                    B.Add<Animator>(hurdle);
                    B.Add<Hurdle>(hurdle, ("senda", lane), ("poss", i));
                }

        var texture = new Texture2D(2000, 400, TextureFormat.RGBA32, false);
        var art = Sprite.Create(texture, new Rect(0, 0, 2000, 400), new Vector2(0.5f, 0.5f));
        var stands = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The stands at x -10, 9.9 and 29.8 share one blank texture; OriginalPosition matches
            // the first.
            stands[i] = B.Obj("Stands" + i, p.track, -10 + 19.9f * i, 4);
            B.Add<SpriteRenderer>(stands[i], ("sprite", art));
        }
        var cam = p.cameraFollow.gameObject;
        B.Add<StandsParralax>(B.Obj("StandsParallax", p.track), ("Stands", stands), ("OriginalPosition", new Vector3(-10, 4, 0)), ("oCamera", cam));
        var props = B.Obj("Props", p.track);
        B.Add<PropParallax>(B.Obj("Trees", props, 0, 6), ("parallaxAmount", 0.5f), ("affectXAxis", true));
        B.Add<Background>(B.Obj("Sky", null, 0, 8), ("cameraTarget", cam.transform));
    }
}
