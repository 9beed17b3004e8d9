/*
 * Moves the camera each LateUpdate toward the current target plus an offset. The offset comes from
 * named presets: SetCameraPreset remembers the previous preset and restarts a progress value, and
 * LateUpdate blends the two offsets with SmoothStep. The target can be switched among the player,
 * javelin and hammer transforms.
 */
using UnityEngine;


[System.Serializable]
public class CameraPreset {

	[SerializeField]
	public  string name;
	[SerializeField]
	public  Vector3 offsetValue;
}

public class CameraFollow : MonoBehaviour {
	
	public bool follow = true;
	public Transform playerTarget;
	public Transform javelinTarget;
	public Transform hammerTarget;
	private Transform currentTarget;
	public CameraPreset[] presets;
	public float smoothing;
	public float currentDistanceRatio;
	public float distanceSwitchRate;
	
	private float transitionProgression;
	private Vector3 currentOffset;
	private CameraPreset currentPreset;
	private CameraPreset previousPreset;
	
	void Awake () {
		// Needs a preset named "Close" in presets. Otherwise only a warning is logged and the
		// camera does not move until some preset is set.
		SetCameraPreset("Close");
		currentTarget = playerTarget;

	}

	// Switch to the specified camera preset.
	public void SetCameraPreset(string presetName)
	{
		foreach (CameraPreset preset in presets)
		{
			if (preset.name == presetName)
			{
				// On the first call previousPreset becomes null, so LateUpdate snaps to the new
				// offset without blending.
				previousPreset = currentPreset;
				currentPreset = preset;
				transitionProgression = 0;
				return;
			}
		}
		Log.W(string.Format("Camera preset {0} not found.", presetName));
	}

	public void SwitchToPlayer(){
		currentTarget = playerTarget;
	}

	public void SwitchToJavelin(){
		currentTarget = javelinTarget;
	}

	public void SwitchToHammer(){
		currentTarget = hammerTarget;
	}

	void LateUpdate () {
		
		if (currentPreset != null)
		{
			// In javelin mode the offset is recomputed every frame even after progress reaches 1.
			if (transitionProgression < 1 ||  GameMaster.CurrentGameMode == GameMaster.GameMode.javelinThrow)
			{		
				// Example: with distanceSwitchRate 2, progress goes from 0 to 1 in 0.5 seconds.
				transitionProgression = Mathf.Clamp01(transitionProgression + distanceSwitchRate * Time.deltaTime);
				currentDistanceRatio = Mathf.SmoothStep(0, 1, transitionProgression);
				
				// Switch between offset of previous preset and current preset
				if (previousPreset != null)
				{
					currentOffset = Vector3.Lerp(previousPreset.offsetValue, currentPreset.offsetValue, currentDistanceRatio);
				}
				else
				{
					currentOffset = currentPreset.offsetValue;
					transitionProgression = 1;
				}
			}	
		
			
			if(currentTarget && follow){
				if (GameMaster.CurrentGameMode != GameMaster.GameMode.hurdling110) {
					// smoothing is the weight kept by the current position: 0 snaps to the target,
					// 1 never moves, and 0.9 closes 10% of the gap each frame. The target's z is
					// dropped, so the camera's z comes only from the offset.
					transform.position = Vector3.Lerp(new Vector3 (currentTarget.position.x, currentTarget.position.y, 0) + (currentOffset), 
					                             transform.position, smoothing);
				} else {
					// For hurdling, y is pinned to 0 so the target's vertical motion does not move
					// the camera.
					transform.position = Vector3.Lerp(new Vector3 (currentTarget.position.x, 0, 0) + (currentOffset), 
					                                  transform.position, smoothing);
				}
			}
		}
		
	}
}
