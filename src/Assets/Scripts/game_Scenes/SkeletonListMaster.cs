/*
 * Holds skeleton assets indexed by ZombieNames value; the first instance to wake becomes the
 * shared Instance.
 */
using UnityEngine;

using Spine.Unity;

public class SkeletonListMaster : MonoBehaviour {

	public static SkeletonListMaster Instance;

	public SkeletonDataAsset[] zombis;

	public void Awake() {
		if (Instance == null) {
			Instance = this;	
		}
	}

	public SkeletonDataAsset getSkeletonByName(ZombieState.ZombieNames name) {
		return zombis[(int)name];
	}
}
