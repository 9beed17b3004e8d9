using UnityEngine;
using System.Collections;

// The ZO-Loading scene: shows the loading screen, then loads the scene the last screen asked for.
public class LoadingScene : MonoBehaviour {

	public float delayBetweenScenes = 0.5f;

	void Start () {
		StartCoroutine (LoadLevelAfter (delayBetweenScenes));
	}

	public IEnumerator LoadLevelAfter (float delay) {
		yield return new WaitForSeconds (delay);

		Application.LoadLevel (SaveData.Instance.InBetweenScenesLoadScene);
	}
}
