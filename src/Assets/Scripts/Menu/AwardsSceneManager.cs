/*
 * Awards screen. On enable it shows the zombie models for the last round's top three, the player's
 * medal, and the art and button for the static gameMode. Continue and restart both go through the
 * optional rate popup and Amanda.OnAwardsExit. They then hand a target scene to the loading scene
 * through SaveData.InBetweenScenesLoadScene.
 */
using UnityEngine;

public class AwardsSceneManager : AbstractGameMaster
{
	public static GameMaster.GameMode gameMode = GameMaster.GameMode.sprint100;
	public GameObject[] disciplines;
	public GameObject[] firstPlaceZombies;
	public GameObject[] secondPlaceZombies;
	public GameObject[] thirdPlaceZombies;
	public GameObject[] disciplinesButtons;
	public ZombieState.ZombieNames zombie1;
	public ZombieState.ZombieNames zombie2;
	public ZombieState.ZombieNames zombie3;
	public GameObject sharePanel;
	public GameObject[] medals;
	public string levelname;
	public string shareString = "Beat this!";
	public float delayBetweenScenes = 1f;

	void OnEnable()
	{
		// The three place arrays are indexed together and then by the ZombieNames value, so they
		// must have the same length and match that enum's order.
		for(int i = 0; i < firstPlaceZombies.Length; i++)
		{
			firstPlaceZombies[i].SetActive(false);
			secondPlaceZombies[i].SetActive(false);
			thirdPlaceZombies[i].SetActive(false);
		}
		
		zombie1 = SaveData.Instance.LastRoundFirstPlace;
		firstPlaceZombies[(int)zombie1].SetActive(true);
		zombie2 = SaveData.Instance.LastRoundSecondPlace;
		secondPlaceZombies[(int)zombie2].SetActive(true);
		zombie3 = SaveData.Instance.LastRoundThirdPlace;
		thirdPlaceZombies[(int)zombie3].SetActive(true);
		

		// obtenemos la disciplina a partir del nivel cargado
		LoadDiscipline();

		// Medals are indexed by PlayerPlace, and disciplines by the gameMode value minus 1, so
		// mode value 1 maps to element 0.
		medals[SaveData.Instance.PlayerPlace].SetActive(true);
		disciplines[(int)gameMode - 1].SetActive(true);

		SoundManager.Instance.playSFX(SoundManager.Instance.winSFX);
	}

	public void LoadDiscipline(){
		// Each mode enables its own button index. A mode not listed here shows no button.
		switch (gameMode)
		{
		case GameMaster.GameMode.hammerThrow:
			disciplinesButtons[5].SetActive(true);
			break;
		case GameMaster.GameMode.hurdling110:
			disciplinesButtons[1].SetActive(true);
			break;
		case GameMaster.GameMode.javelinThrow:
			disciplinesButtons[3].SetActive(true);
			break;
		case GameMaster.GameMode.longJump:
			disciplinesButtons[2].SetActive(true);
			break;
		case GameMaster.GameMode.poleVault:
			disciplinesButtons[6].SetActive(true);
			break;
		case GameMaster.GameMode.sprint400:
			disciplinesButtons[4].SetActive(true);
			break;
		case GameMaster.GameMode.sprint100:
			disciplinesButtons[0].SetActive(true);
			break;
		}
	}

	public void ContinueGameButtonClicked()
	{
		SoundManager.Instance.playButtonSFXAsync();
		// ShowPopup returns false when no popup is shown, so the step runs at once. Otherwise it
		// runs when the popup closes.
		if (!PopUpRateManager.Instance.ShowPopup (new PopUpRateManager.OnPopupClose (ContinueGameButtonClickedAfterPopupRate))) {
			ContinueGameButtonClickedAfterPopupRate ();
		}
	}

	public void ContinueGameButtonClickedAfterPopupRate()
	{
		TouchBlocker.Instance.Activate();
		Amanda.OnAwardsExit(SaveData.Instance.PlayerPlace, new Amanda.doActionAfterThis(ContinueGameButtonClickedAfterPopupRateAction));
	}

	public void ContinueGameButtonClickedAfterPopupRateAction()
	{
		TouchBlocker.Instance.Deactivate();
		loadingPanel.SetActive (true);
		// The continue path passes through LoadLevel, which consults the rate popup a second time
		// before NextDiscipline.
		LoadLevel (backScene);
	}

	public void LoadLevel(string levelname){
		this.levelname = levelname;
		if (!PopUpRateManager.Instance.ShowPopup (new PopUpRateManager.OnPopupClose (NextDiscipline))) {
			NextDiscipline();
		}
	}



	public void NextDiscipline(){
		loadingPanel.SetActive (true);
		SoundManager.Instance.playButtonSFXAsync ();
		// The loading scene reads this value to know which scene to open next.
		SaveData.Instance.InBetweenScenesLoadScene = levelname;
		Application.LoadLevel("ZO-Loading");
	}
	
	public void shareButtonPressed()
	{
		SoundManager.Instance.playButtonSFXAsync();
		sharePanel.SetActive(true);
	}
	
	public void restartLastLevel()
	{
		SoundManager.Instance.playButtonSFXAsync();
		if (!PopUpRateManager.Instance.ShowPopup (new PopUpRateManager.OnPopupClose (restartLevelAfterPopupRate))) {
			restartLevelAfterPopupRate();
		}
	}
	
	public void restartLevelAfterPopupRate()
	{
		TouchBlocker.Instance.Activate();
		Amanda.OnAwardsExit(SaveData.Instance.PlayerPlace, new Amanda.doActionAfterThis(restartAction));
	}
	
	public void restartAction()
	{
		loadingPanel.SetActive(true);
		// Restart reloads the scene kept in nextSceneToLoad through the loading scene.
		SaveData.Instance.InBetweenScenesLoadScene = SaveData.Instance.nextSceneToLoad;	// the event GameMaster.GoToAwardsScene came from
		Application.LoadLevel("ZO-Loading");
	}
}
