/*
 * Supplies world-space starting positions read from the children of a named container under the
 * assigned main track. It also hooks an empty track-setup handler to game mode changes.
 */
using UnityEngine;

public class TrackLayout : MonoBehaviour
{
    public GameObject MainTrack;

    void Awake()
    {
        GameMaster gMaster = FindObjectOfType<GameMaster>();
        gMaster.gameModeChanged += SetupTracks;
    }

    public void SetupTracks(GameMaster.GameMode gameMode)
    {

    }

    /// <summary>
    /// The array has `positions` slots, so `positions` must be at least the container's child
    /// count. Slots beyond the child count stay Vector3.zero.
    /// </summary>
    public Vector3[] GetStartingPositions(GameMaster.GameMode gameMode, string prefix, int positions)
    {
        if (MainTrack != null)
        {
            // Empty container to quickly grab all child transforms
            Transform positionContainer = MainTrack.transform.FindChild(prefix);

            // Collect world positions of each starting position
            Vector3[] startingPositions = new Vector3[positions];
            for (int i = 0; i < positionContainer.childCount; i++)
            {
                startingPositions[i] = positionContainer.GetChild(i).position;
            }

            // Return the starting positions
            return startingPositions;
        }
        else
        {
            // With no MainTrack assigned the caller gets null.
            return null;
        }
    }
}
