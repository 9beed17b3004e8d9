using UnityEngine;
using UnityEngine.EventSystems;

// HUD de las disciplinas: los carteles de datos y los grupos de controles. Lleva tambien el EventSystem.
public class UIManager : MonoBehaviour {

	public DataBoard dataBoardLeft;
	public DataBoard dataBoardRight;

	public HUDGroupManager runningControls;
	public HUDGroupManager actionControls;
	public HUDGroupManager powerBar;
	public HUDGroupManager staminaBar;
	public HUDGroupManager hammerSpin;
	public HUDGroupManager angleDial;

	public void DeactivateAllDataBoards () {
		if (dataBoardLeft != null) dataBoardLeft.Deactivate ();
		if (dataBoardRight != null) dataBoardRight.Deactivate ();
	}

	// no todas las escenas tienen todos los grupos
	public void DeactivateAllHUDGroups () {
		HUDGroupManager[] groups = { runningControls, actionControls, powerBar, staminaBar, hammerSpin, angleDial };
		foreach (HUDGroupManager group in groups) {
			if (group != null) {
				group.Hide ();
			}
		}
	}

	// estado de los zombies IA al empezar la carrera
	public void LoadDebug () {
		foreach (ZombieState zombie in GameMaster.instance.GetPlayers ()) {
			if (zombie != null && zombie.AIControlled && zombie.gameObject.activeSelf) {
				Log.D ("Zombie IA " + zombie.currentName + " senda: " + zombie.mySenda
					+ " ronda: " + zombie.currentRound
					+ " velocidad: " + zombie.runningBehaviour.currentRunSpeed.ToString ("N2")
					+ " tiempo simulado: " + zombie.zombieAI.simulatedTime.ToString ("N2"));
			}
		}
	}
}
