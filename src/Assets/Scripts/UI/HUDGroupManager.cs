using UnityEngine;
using UnityEngine.UI;

// Un grupo del HUD (controles de carrera, boton de accion, barras y diales).
// Show/Hide muestran u ocultan el grupo; Activate/Deactivate habilitan sus botones.
public class HUDGroupManager : MonoBehaviour {

	public Button[] buttons;		// boton de accion
	public Button[] runButtons;		// botones izquierdo y derecho de correr
	public Image gauge;				// relleno de la barra o del dial
	public float gaugeMax = 1f;		// el giro del martillo llega en grados (360)

	private float value;

	public float gaugeValue {
		get { return value; }
		set {
			this.value = value;
			if (gauge != null) {
				gauge.fillAmount = Mathf.Clamp01 (value / gaugeMax);
			}
		}
	}

	public void Show () {
		gameObject.SetActive (true);
	}

	public void Hide () {
		gameObject.SetActive (false);
	}

	public void Activate () {
		SetInteractable (buttons, true);
	}

	public void Deactivate () {
		SetInteractable (buttons, false);
	}

	public void ActivateRuninng () {
		SetInteractable (runButtons, true);
	}

	public void DeactivateRunning () {
		SetInteractable (runButtons, false);
	}

	private void SetInteractable (Button[] group, bool interactable) {
		if (group == null) return;
		foreach (Button b in group) {
			b.interactable = interactable;
		}
	}
}
