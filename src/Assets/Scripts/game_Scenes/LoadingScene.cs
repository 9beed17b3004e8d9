using UnityEngine;
using System.Collections;

// The ZO-Loading scene: shows the loading screen, then loads the scene the last screen asked for.
public class LoadingScene : MonoBehaviour {

	public float delayBetweenScenes = 0.5f;
	public string defaultScene = "ZO-Menu";

	void Start () {
		StartCoroutine (LoadLevelAfter (delayBetweenScenes));
	}

	public IEnumerator LoadLevelAfter (float delay) {
		yield return new WaitForSeconds (delay);

		string levelname = SaveData.Instance.InBetweenScenesLoadScene;
		if (string.IsNullOrEmpty (levelname)) {
			Log.W ("Loading: no scene to load, going to " + defaultScene);
			levelname = defaultScene;
		}
		Application.LoadLevel (levelname);
	}
}
