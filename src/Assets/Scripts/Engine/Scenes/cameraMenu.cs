/*
 * Each LateUpdate moves the camera halfway toward the target's x, at y 0 and z -11.
 */
using UnityEngine;

public class cameraMenu : MonoBehaviour {
	
	public Transform playerTarget;
	private Transform currentTarget;

	void Awake () {
		currentTarget = playerTarget;

	}

	void LateUpdate () {

			if(currentTarget){
			transform.position = Vector3.Lerp(new Vector3 (currentTarget.position.x, 0, -11), 
				                                  transform.position, 0.5f);
			}
	}
}
