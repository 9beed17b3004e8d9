/*
 * Scrolls three equal-width stand sprites laid end to end and recycles them. When the leading
 * stand has passed fully off the left edge of the camera view, it moves to just after the last
 * stand. `firstStand` tracks the current leader through the 0→1→2→0 cycle. Reset lays all three
 * out again from OriginalPosition, starting with the current leader. It is subscribed to
 * GameMaster.ResetCallback in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class StandsParralax : MonoBehaviour {


    public GameObject[] Stands;
    public Vector3 OriginalPosition;
    int actualStand;
    public GameObject firstStand;
    float parralaxReset;
    float camerawith;

    public GameObject oCamera;
    float width;

    public Vector2 volumeUpPosition;

    Vector3 StartPosition;
    Vector3 movingOffSet = new Vector3();

    Camera mainCamera;
    // Use this for initialization
    void Start ()
    {
        mainCamera= oCamera.GetComponent<Camera>();
        // Half the visible width: orthographicSize is half the view height, scaled by aspect. For
        // example, size 5 at 1920x1080 gives about 8.89.
        camerawith = mainCamera.orthographicSize * Screen.width / Screen.height;
        firstStand = Stands[0];
        // Every stand is spaced and tested using the first stand's sprite width.
        width = Stands[0].GetComponent<SpriteRenderer>().bounds.size.x;
        GameMaster.ResetCallback += Reset;
    }
    void Reset()
    {
        StartPosition = OriginalPosition;
        if (firstStand== Stands[0])
        {

            Stands[0].transform.position = StartPosition;
            // Each following stand sits width minus 0.1 further right, so neighbours overlap by
            // 0.1. With width 20 from x=0, the stands land at 0, 19.9 and 39.8.
            StartPosition.x = StartPosition.x + width-0.1f;
            Stands[1].transform.position = StartPosition;
            StartPosition.x = StartPosition.x + width - 0.1f;
            Stands[2].transform.position = StartPosition;

        }
        else if(firstStand == Stands[1])
        {
            Stands[1].transform.position = StartPosition;
            StartPosition.x = StartPosition.x + width - 0.1f;
            Stands[2].transform.position = StartPosition;
            StartPosition.x = StartPosition.x + width - 0.1f;
            Stands[0].transform.position = StartPosition;
        }
        if (firstStand == Stands[2])
        {
            Stands[2].transform.position = StartPosition;
            StartPosition.x = StartPosition.x + width - 0.1f;
            Stands[0].transform.position = StartPosition;
            StartPosition.x = StartPosition.x + width - 0.1f;
            Stands[1].transform.position = StartPosition;
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Recycling happens only while playing and while the camera's distance ratio is exactly 1.
        if (GameMaster.CurrentGameState == GameMaster.GameState.Playing&&oCamera.GetComponent<CameraFollow>().currentDistanceRatio==1)
        {
            Vector3 currentpositionStand = firstStand.transform.position;
            // Fires once the view's left edge is past the leader's x plus its width.
            if (mainCamera.transform.position.x- camerawith > currentpositionStand.x+width )
            {

                GameObject oldFirstStand = firstStand;
                // The stand that was last is the one before the leader in the cycle. When
                // Stands[0] leaves, Stands[2] is last, so the old leader goes after Stands[2].
                if(firstStand == Stands[0])
                {
                    firstStand = Stands[1];
                    var pos = Stands[2].transform.position;
                    movingOffSet.z = pos.z;
                    movingOffSet.y = pos.y;
                    movingOffSet.x = pos.x - 0.1f + width;

                }else if(firstStand == Stands[1])
                {
                    firstStand = Stands[2];
                    var pos = Stands[0].transform.position;
                    movingOffSet.z = pos.z;
                    movingOffSet.y = pos.y;
                    movingOffSet.x = pos.x - 0.1f + width;
                }
                else
                {
                    firstStand = Stands[0];
                    var pos = Stands[1].transform.position;
                    movingOffSet.z = pos.z;
                    movingOffSet.y = pos.y;
                    movingOffSet.x = pos.x - 0.1f + width;
                }
                // The old leader keeps the last stand's y and z.
                oldFirstStand.transform.position = movingOffSet;

            }
        }
    }
    void OnDestroy()
    {
        GameMaster.ResetCallback -= Reset;
    }
}
