/*
 * Profile screen for the player's character: on start it shows the chosen character model, name,
 * language and stat bars, and manages the training popup. Training is entered directly when
 * Amanda.canCollectReward() or FirstTrainingFreeEnable allows it; otherwise the popup shows a
 * countdown that Update refreshes each frame and that closes itself once training becomes
 * available. From the popup a rewarded video can be watched, and a granted reward sets
 * FirstTrainingFreeEnable and loads the training scene. Stats are drawn as horizontally scaled
 * bars, with a second set of bars shown after a training session.
 */
using UnityEngine;

using UnityEngine.UI;

public class ProfileViewer : AbstractGameMaster {
	
	//Scene navigation
	//--------------
	public string characterSelectScene = "ZO-CharacterSelector";
	public string medalsScene = "ZO-Medals";
	public string goScene = "ZO-DisciplineSelector";
	public string trainingScene = "ZO-Training";

	private GameObject selectedCharacter;

	//Start training window
	//----------------------
	public GameObject notificationsPanel;
	
	public GameObject noVideoPanel;
	
	public GameObject lights;
	
	public Button trainingButton;
	
	public GameObject trainingWindow;
	
	public Text waittext;

	public Text trainingTitleText;

	public Text timer;
	

	
	//Avatars
	//----------
	public float trainingIncrease = 0.01f;

	/// <summary>
	/// Index into characters of the model being shown; it keeps its serialized value when no
	/// model's tag matches the saved character.
	/// </summary>
	public int charIndex = NONE;

	public GameObject[] characters;
	
	public Image actualFace;
	
	public Image[] faces;
	
	//Player information
	//--------------------
	public Text country;

	public Text playerName;
	
	private const int NONE = -1;

	
	//Player stats
	//--------------
	public Image powerBar;
	
	public Image speedBar;
	
	public Image resistanceBar;
	
	public Image technicalBar;
	
	public Image selfesteemBar;
	
	//Player stats after training
	public Image powerBarImprove;
	
	public Image speedBarImprove;
	
	public Image resistanceBarImprove;
	
	public Image technicalBarImprove;
	
	public Image selfesteemBarImprove;
	
	
	void Start() {
		

		notificationsPanel.SetActive(false);
		noVideoPanel.SetActive(false);

		if (SaveData.Instance.HasSelectedCharacter) {
			for (int i=0; i<characters.Length; i++) {
				// Models are matched by tag against the saved character's enum name, so each
				// model's tag must spell its enum member exactly.
				if (characters[i].tag.Equals(SaveData.Instance.CurrentZombiePlayer.ToString())) {
					characters[i].SetActive(true);	
					selectedCharacter = characters[i];
					charIndex = i;
				} else {
					characters[i].SetActive(false);	
				}
				
				
			}
		} else {
			// Without a saved character the model at index 6 is shown;
			// ConvertZombieImageOrderToZombieName maps that order to Robb.
			charIndex = 6;
			for (int i=0; i<characters.Length; i++) {
				if (i == charIndex) {
					characters[i].SetActive(true);	
					selectedCharacter = characters[i];
					charIndex = i;
				} else {
					characters[i].SetActive(false);	
				}
			}
		}
		
		playerName.text = SaveData.Instance.PlayerName;
		
		country.text = LocaleLoader.instance.getActualLanguage();

		UpdateStatsZombie();
		
		SoundManager.Instance.playMusic ( SoundManager.Instance.characterMenuMusic );

		UpdateTrainingInfo();
		// Closes whatever popup is on top before the notification and training popups below may be
		// opened.
		CancelTrainingWindowPressed();

		if (!SaveData.Instance.WantNotifications && Application.platform!=RuntimePlatform.IPhonePlayer) {
			openPopup(notificationsPanel);
		}

		// MainMenu sets this flag when the trainer button is pressed while training is not yet
		// available, so the countdown popup opens straight away here.
		if (SaveData.Instance.ComingFromDiscipline) {
			openPopup(trainingWindow);
			// faces must be ordered by the ZombieNames enum values, since the enum is cast
			// straight to an index.
			actualFace.sprite = faces[(int)SaveData.Instance.CurrentZombiePlayer].sprite;
			
			trainingTitleText.text = LocaleLoader.GetString ("ui.trainingavaliable");
		}
	}
	
	void Update() {
		// Refreshing only while the popup is open keeps the countdown text live and lets
		// UpdateTrainingInfo hide the popup as soon as training becomes available.
		if (trainingWindow.activeSelf) {
			UpdateTrainingInfo();
		}
	}
	
	
	void UpdateTrainingInfo() {
		string townSquareTime = string.Empty;

		if (Amanda.canCollectReward() || SaveData.Instance.FirstTrainingFreeEnable) {
			
			if (trainingWindow.activeSelf)
				trainingWindow.SetActive(false);
			
		} else {
			townSquareTime = Amanda.getCountDownToReward();
			
			timer.text = townSquareTime;
			waittext.text = string.Format(LocaleLoader.GetString("ui.waitsession"),townSquareTime);
		}		
	}
	
	
	public void goBack() {
		SoundManager.Instance.playButtonSFXAsync();
		
		loadingPanel.SetActive(true);
		Application.LoadLevel(backScene);
	}
	
	
	/// <summary>
	/// Orders 0 to 7 map to one character each; any other value, negatives included, falls back to
	/// Bones, the same as 7.
	/// </summary>
	public static ZombieState.ZombieNames ConvertZombieImageOrderToZombieName(int order) {
		
		switch(order) {
		case 0 : return ZombieState.ZombieNames.Otto; 
		case 1 : return ZombieState.ZombieNames.Fred;
		case 2 : return ZombieState.ZombieNames.Kat;
		case 3 : return ZombieState.ZombieNames.Gary;
		case 4 : return ZombieState.ZombieNames.Candy;
		case 5 : return ZombieState.ZombieNames.Jackie;
		case 6 : return ZombieState.ZombieNames.Robb;
		case 7 : return ZombieState.ZombieNames.Bones;		
		default : return ZombieState.ZombieNames.Bones;
		}
	}
	
	//Perform when the Input field changes
	
	public void ChangePlayerName(string s) {
		SaveData.Instance.PlayerName = s;
	}
	
	//Perform methods in order to the stats of the selection zombienot fill so much and you must properly adjust the above, so there is a consistent image
	
	public void UpdateStatsZombie() {
		// Each bar is the stat plus a fraction of its remaining gap to 1, clamped to 0..1 and
		// applied as x scale; for example power 0.4 with percent 0.5 gives 0.4 + 0.6 * 0.5 = 0.7.
		Player stats 			= SaveData.Instance.PlayerStats;
		
		float percent			= SaveData.Instance.TrainingCompletation;
		
		float remainingPower 		= 1-stats.power;
		float remainingResistance 	= 1-stats.resistance;
		float remainingSpeed 		= 1-stats.speed;
		float remainingSelfEsteem 	= 1-stats.selfesteem;
		float remainingTechnical 	= 1-stats.technical;
		
		if (!TrainingMaster.hasTrained) {
			powerBar.rectTransform.localScale		= new Vector3(Mathf.Clamp(stats.power + remainingPower*percent,0,1),1,1);
			resistanceBar.rectTransform.localScale	= new Vector3(Mathf.Clamp(stats.resistance + remainingResistance*percent,0,1),1,1);
			speedBar.rectTransform.localScale 		= new Vector3(Mathf.Clamp(stats.speed +remainingSpeed*percent,0,1),1,1);
			selfesteemBar.rectTransform.localScale 	= new Vector3(Mathf.Clamp(stats.selfesteem +remainingSelfEsteem*percent,0,1),1,1);
			technicalBar.rectTransform.localScale 	= new Vector3(Mathf.Clamp(stats.technical +remainingTechnical*percent,0,1),1,1);
		} else {
			// After a training session the main bars use the previous completion and the Improve
			// bars the current one, so the difference between them shows the gain; the static
			// values are then cleared so the next call takes the first branch.
			float lastCompletation = TrainingMaster.lastTrainingCompletation;
			
			powerBar.rectTransform.localScale				= new Vector3(Mathf.Clamp(stats.power 		+ remainingPower		*lastCompletation,0,1),1,1);
			resistanceBar.rectTransform.localScale			= new Vector3(Mathf.Clamp(stats.resistance 	+ remainingResistance	*lastCompletation,0,1),1,1);
			speedBar.rectTransform.localScale 				= new Vector3(Mathf.Clamp(stats.speed 		+ remainingSpeed		*lastCompletation,0,1),1,1);
			selfesteemBar.rectTransform.localScale 			= new Vector3(Mathf.Clamp(stats.selfesteem	+ remainingSelfEsteem	*lastCompletation,0,1),1,1);
			technicalBar.rectTransform.localScale 			= new Vector3(Mathf.Clamp(stats.technical	+ remainingTechnical	*lastCompletation,0,1),1,1);
			
			powerBarImprove.rectTransform.localScale				= new Vector3(Mathf.Clamp(stats.power 		+ remainingPower		*percent,0,1),1,1);
			powerBarImprove.gameObject.SetActive(true);

			resistanceBarImprove.rectTransform.localScale			= new Vector3(Mathf.Clamp(stats.resistance 	+ remainingResistance	*percent,0,1),1,1);
			resistanceBarImprove.gameObject.SetActive(true);
			
			speedBarImprove.rectTransform.localScale 				= new Vector3(Mathf.Clamp(stats.speed 		+ remainingSpeed		*percent,0,1),1,1);
			speedBarImprove.gameObject.SetActive(true);

			selfesteemBarImprove.rectTransform.localScale 			= new Vector3(Mathf.Clamp(stats.selfesteem	+ remainingSelfEsteem	*percent,0,1),1,1);
			selfesteemBarImprove.gameObject.SetActive(true);

			technicalBarImprove.rectTransform.localScale 			= new Vector3(Mathf.Clamp(stats.technical	+ remainingTechnical	*percent,0,1),1,1);
			technicalBarImprove.gameObject.SetActive(true);

			TrainingMaster.hasTrained = false;

			TrainingMaster.lastTrainingCompletation = 0f;
		}   
		
	}

	#region UI input methods

	public void GoButtonPressed() {
		SoundManager.Instance.playButtonSFXAsync();
		loadingPanel.SetActive(true);
		Application.LoadLevel(goScene);
	}

	public void CancelTrainingWindowPressed() {
		closeTopPopup();
	}

	public void showNoVideoAvaliable() {
		noVideoPanel.SetActive(true);
	}

	public void okNoVideoPressed() {
		noVideoPanel.SetActive(false);
	}

	public void OpenTrainingWindowPressed() {
		if (Amanda.canCollectReward() || SaveData.Instance.FirstTrainingFreeEnable) {
			TrainingButtonPressed();
		} else {
			openPopup(trainingWindow);
			actualFace.sprite = faces[(int)SaveData.Instance.CurrentZombiePlayer].sprite;
			
			trainingTitleText.text = LocaleLoader.GetString ("ui.trainingavaliable");
		}


	}
	public void OpenAdPressed() {
		// A false return means no video could be started, so the popup is closed and the no-video
		// panel shown instead.
		if (AdsManager.Instance.ShowVideoRewarded(onRewardVideoResponse) == false) {
			CancelTrainingWindowPressed();
			showNoVideoAvaliable();		
		}
	}
	
	private void onRewardVideoResponse(VideoRewardResponse response) {
		// The training popup is closed for every response before the outcome is handled.
		CancelTrainingWindowPressed();

		switch (response) {
		case VideoRewardResponse.FAILED:
			showNoVideoAvaliable();
			break;
		case VideoRewardResponse.REWRD_GRANTED:
			loadingPanel.SetActive(true);
			// This flag lets the checks in UpdateTrainingInfo and OpenTrainingWindowPressed pass;
			// the scene below is loaded by literal name, so changing trainingScene does not affect
			// this path.
			SaveData.Instance.FirstTrainingFreeEnable = true;
			Amanda.ResetReward();
			Application.LoadLevel("ZO-Training");
			break;
		case VideoRewardResponse.VIDEO_SKYPED:
			//Don't let him train
			//do nothing with train button
			break;
		}
	}
	
	public void TrainingButtonPressed() {
		SoundManager.Instance.playButtonSFXAsync();
		loadingPanel.SetActive(true);
		Application.LoadLevel( trainingScene );
	}

	public void ChangeCharacterButtonClicked() {
		SoundManager.Instance.playButtonSFXAsync();

		// Records this scene's name in nextSceneToLoad before opening the selector, as MainMenu
		// does for its own destinations.
		SaveData.Instance.nextSceneToLoad = Application.loadedLevelName;

		loadingPanel.SetActive(true);
		Application.LoadLevel(characterSelectScene);
	}
	
	public void OpenMedalsButtonClicked() {
		SoundManager.Instance.playButtonSFXAsync();

		loadingPanel.SetActive(true);
		Application.LoadLevel(medalsScene);
	}


	public void activateNotificationClicked() {
		SoundManager.Instance.playButtonSFXAsync();
		closeTopPopup();
		SaveData.Instance.WantNotifications = true;
		Amanda.setShowRewardNotification (true);
	}

	public void deactivateNotificationClicked() {
		SoundManager.Instance.playButtonSFXAsync();
		// Only closes the popup and leaves WantNotifications false, so Start opens the prompt
		// again on the next visit on any platform other than iPhone.
		closeTopPopup();
	}





	#endregion
}
