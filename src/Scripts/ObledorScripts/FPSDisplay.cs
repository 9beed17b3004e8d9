/*
 * Shows a smoothed frame time and frame rate in a UI text, active only in debug builds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
    public Text text;

    void Awake()
    {
        if(Debug.isDebugBuild)
            gameObject.SetActive(true);
        else
            gameObject.SetActive(false);
    }
	void Update()
	{
		// Moves the estimate 10% toward each new delta, so 0.016 toward 0.033 gives 0.0177.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		text.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
	}
}
