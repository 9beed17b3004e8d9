using UnityEngine;

public class Background : MonoBehaviour {

    public Transform cameraTarget;
	


	// Update is called once per frame
	void LateUpdate ()
    {
        // Only follow if target available
        if (cameraTarget)
        {
            // Change only background position based on the target's horizontal position
            Vector3 pos = transform.position;
            // Only x tracks the target, and y and z keep their scene values. LateUpdate runs after
            // the target has moved this frame.
            pos.x = cameraTarget.position.x;
            transform.position = pos;
        }
    }
}
