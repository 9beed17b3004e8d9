using UnityEngine;

/// <summary>
/// Apply a layer to all GameObjects named as specified
/// </summary>
public class AutoRenderLayer : MonoBehaviour
{
    public string nameContains;
    public string renderLayerName;
    public int sortingIndex;

    /// <summary>
    /// Runs in the editor whenever an inspector value changes, so the layer and order are reapplied
    /// across this object's hierarchy.
    /// </summary>
    void OnValidate()
    {
        RecursiveExploration(transform, false);
    }

    /// <summary>
    /// Depth-first walk. Once an object's name contains nameContains, every descendant gets the
    /// layer as well, whatever its own name.
    /// </summary>
    void RecursiveExploration(Transform t, bool foundName)
    {
        // Once we found the parent name, now don't check it in any of its children
        if(foundName == false && t.name.Contains(nameContains))
        {
            foundName = true;
        }
        if(foundName)
        {
            // Set the sortingRender only if we can grab one
            Renderer r = t.GetComponent<Renderer>();
            if (r != null)
            {
                r.sortingLayerName = renderLayerName;
                r.sortingOrder = sortingIndex;
            }
        }

        // Start exploring the children of this object now
        for(int i = 0; i < t.childCount; i++)
        {
            RecursiveExploration(t.GetChild(i), foundName);
        }
    }
}
