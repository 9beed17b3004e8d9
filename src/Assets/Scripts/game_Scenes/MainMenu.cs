using UnityEngine;
#if UNITY_IOS
using UnityEngine.SocialPlatforms;
#endif

public class MainMenu : AbstractGameMaster {

	//The scene to load once the user hits play
	//-----------------------------------------
	public string gameScene = "ZO-100";
	public string charSelector = "ZO-CharacterSelector";
	public string playerProfile = "ZO-Profile";
	public string settingsScene = "ZO-Settings";
	public string trainingScene = "ZO-Training";

	public GameObject exitPanel;

	public float delayBetweenScenes = 0;


	public GameObject notificationPanel;
	public GameObject trainer;
	public GameObject btnExit;


	//The URL to open when the user hits the Facebook Logo
	//-----------------------------------------
	public string gameURL = "";
	public string helpURL = "";
	public static bool showNotificationsAlert = true;
	
	void Start() {

		if (!SaveData.Instance.WantNotifications && showNotificationsAlert) {
			if (Application.platform!=RuntimePlatform.IPhonePlayer) {
				openPopup(notificationPanel);
				loadingPanel.SetActive(false);
				showNotificationsAlert = false;
			}
		} else {
			notificationPanel.SetActive(false);
		}

		exitPanel.SetActive(false);

		if (!SaveData.Instance.HasSelectedCharacter) {
			trainer.SetActive (false);
		}

		
		
		
		//No exit button on iOS
		if (Application.platform==RuntimePlatform.IPhonePlayer) {
			btnExit.SetActive(false);
		}

		SoundManager.Instance.playMusic ( SoundManager.Instance.menuMusic );
	}
	
	public void GoToTrainingButtonClicked() {
		SoundManager.Instance.playButtonSFXAsync();

		loadingPanel.SetActive(true);

		if (SaveData.Instance.HasSelectedCharacter) {
			Application.LoadLevel ( trainingScene );
		} else {
			SaveData.Instance.nextSceneToLoad = trainingScene;
			Application.LoadLevel(charSelector);
		}
	}
	
	public void PlayGameButtonClicked() {
		SoundManager.Instance.playButtonSFXAsync();

		loadingPanel.SetActive(true);

		if (SaveData.Instance.HasSelectedCharacter) {

			Application.LoadLevel(gameScene);
		} else {
			SaveData.Instance.nextSceneToLoad = gameScene;
			Application.LoadLevel(charSelector);
		}
	}
	
	public void SettingsButtonClicked() {
		SoundManager.Instance.playButtonSFXAsync();

		loadingPanel.SetActive(true);

		Application.LoadLevel(settingsScene);
	}
	
	public void TrainerButtonClicked() {
		SoundManager.Instance.playButtonSFXAsync();

		loadingPanel.SetActive(true);

		if (Amanda.canCollectReward() || SaveData.Instance.FirstTrainingFreeEnable) {
			loadingPanel.SetActive(true);
			Application.LoadLevel (trainingScene);			
		} else {
			loadingPanel.SetActive(true);
			SaveData.Instance.ComingFromDiscipline = true;
			Application.LoadLevel(playerProfile);
		}
		
	}
	
	public void PlayerProfileButtonClicked() {
		SoundManager.Instance.playButtonSFXAsync();

		loadingPanel.SetActive(true);

		if (SaveData.Instance.HasSelectedCharacter) {
			Application.LoadLevel (playerProfile);
		} else {
			SaveData.Instance.nextSceneToLoad = playerProfile;
			Application.LoadLevel(charSelector);
		}
	}
	
	public void OpenFacebookPageButtonClicked() {
		SoundManager.Instance.playButtonSFXAsync();
			
		if (Debug.isDebugBuild) {
			AdsManager.Instance.TestSuite();
		} else {
			Application.OpenURL(gameURL);
		}
	}

	#region UI input delegate

	public void ActivateNotificationsButtonClicked() {
		SoundManager.Instance.playButtonSFXAsync();
		SaveData.Instance.WantNotifications = true;

		closeTopPopup();

		Amanda.setShowRewardNotification (true);
	
	}

	
	public void DeActivateNotificationsButtonClicked() {
		SoundManager.Instance.playButtonSFXAsync();
		SaveData.Instance.WantNotifications = false;

		closeTopPopup();

		Amanda.setShowRewardNotification (false);
	
	}

	public void helpButtonPressed() {
		SoundManager.Instance.playButtonSFXAsync();
	
		Application.OpenURL(helpURL);
	}

	#endregion

	void LateUpdate() {

		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)) {
						
			if (closeTopPopup()) {
				SoundManager.Instance.playButtonBackSFXAsync();
			} else {
				openPopup (exitPanel);
			}
		}
	}
}
