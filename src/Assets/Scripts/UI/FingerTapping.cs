/*
 * Shows a hint finger over the run buttons that switches between left and right every tapTime
 * seconds while started and not paused. Pause hides it until UnPause, and Hide stops it.
 */
using UnityEngine;

// Ayuda para el jugador nuevo: un dedo que toca los botones de correr, izquierdo y derecho por turnos.
public class FingerTapping : MonoBehaviour {

	public static FingerTapping instance;

	public GameObject fingers;
	public GameObject leftTap;
	public GameObject rightTap;
	public float tapTime = 0.25f;

	private bool tapping;
	private bool paused;
	private bool left;
	private float nextTap;

	void Awake () {
		instance = this;
		fingers.SetActive (false);
	}

	public void StartTapping () {
		tapping = true;
		paused = false;
		left = false;
		// Zero makes the first Update flip left to true and show the left tap at once.
		nextTap = 0;
		fingers.SetActive (true);
	}

	public void Pause () {
		paused = true;
		fingers.SetActive (false);
	}

	public void UnPause () {
		paused = false;
		fingers.SetActive (tapping);
	}

	public void Hide () {
		tapping = false;
		fingers.SetActive (false);
	}

	void Update () {
		if (!tapping || paused) return;
		nextTap -= Time.deltaTime;
		if (nextTap <= 0) {
			left = !left;
			leftTap.SetActive (left);
			rightTap.SetActive (!left);
			nextTap = tapTime;
		}
	}
}
