/*
 * Applies the configured sorting layer and order once at start to this object's Renderer.
 */
using UnityEngine;

public class GraphicLayerFix : MonoBehaviour {

    public string sortingLayer;
    public int sortingOrder;

    void Start()
    {
        Sort();
    }

    void Sort()
    {
        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().sortingLayerName = sortingLayer;
            GetComponent<Renderer>().sortingOrder = sortingOrder;
        }
        if (GetComponent<ParticleSystem>() != null)
        {
            // The ParticleSystem's GetComponent resolves the same GameObject's Renderer, so this
            // repeats the assignment above.
            GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayer;
            GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = sortingOrder;
        }

    }
}
