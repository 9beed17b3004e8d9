/*
 * While its renderer is visible, copies this object's world position into the UI text's local
 * position each frame and shows the meters string.
 */
using UnityEngine;
using UnityEngine.UI;

public class MeterCounter : MonoBehaviour {

    public Text MeterCount;
    public string meters;

    private void Update()
    {
        Log.D(gameObject.name + gameObject.GetComponent<Renderer>().isVisible);
        if(gameObject.GetComponent<Renderer>().isVisible) {
            MeterCount.rectTransform.localPosition = gameObject.transform.position;
            MeterCount.text = meters;
        }
    }



}
