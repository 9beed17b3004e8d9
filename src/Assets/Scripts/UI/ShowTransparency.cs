using UnityEngine;

// Capa oscura detras de los fixtures y la pausa.
public class ShowTransparency : MonoBehaviour {

	public static ShowTransparency Instance;
	public GameObject layer;

	void Awake () {
		Instance = this;
	}

	public void showLayer (bool show) {
		layer.SetActive (show);
	}
}
