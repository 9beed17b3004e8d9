/*
 * Settings screen: OnEnable sets the music, sound and notification labels from the current
 * SoundManager volumes and the SaveData flag, and each toggle handler flips the setting and its
 * label together. The label fields hold keys passed to LocaleLoader.GetString, not the text shown
 * directly. The other handlers open web pages or the rate page, or return to backScene.
 */
using System.Collections;
using UnityEngine;

using UnityEngine.UI;

public class SettingsGameMaster : AbstractGameMaster {

	//The texts on the Menu Board
	//-----------------------------
	public Text sfxTxt;
	public Text musicTxt;
	public Text notificationTxt;
	public GameObject buttonNotification;



	//The URL to open when the user hits the Support Logo
	//-----------------------------------------
	public string supportUrl = "play.google.com";
	public string creditsUrl = "play.google.com";


	//The text options depending if is on/off
	//-------------------------------------
	public string sfxON = "Sound ON";
	public string sfxOff = "Sound OFF";

	public string musicOn = "Music ON";
	public string musicOff = "Music Off";

	public string notificationOn = "Notification ON";
	public string notificationOff = "Notification Off";

	//URL facebook
	//-------------
	public string gameURL = string.Empty;
	/// <summary>
	/// Music volume to restore when unmuting; it starts at 0.6 each time this object is created,
	/// because it is only updated when music is muted here.
	/// </summary>
	private float lastVolumeMusic = 0.6f;	

	
	void Awake() {
		init ();
	
		//Notification button is hidden on iOS
		buttonNotification.SetActive(Application.platform != RuntimePlatform.IPhonePlayer);
	}

	void OnEnable() {

		if (SoundManager.Instance.volumeMusic() > 0f) {
			musicTxt.text = LocaleLoader.GetString(musicOn);
			SoundManager.Instance.playMusic ( SoundManager.Instance.menuMusic );
		} else {
			musicTxt.text = LocaleLoader.GetString(musicOff);
		}

		if (SoundManager.Instance.volumeSound() > 0f) {
			sfxTxt.text = LocaleLoader.GetString(sfxON);
		} else {
			sfxTxt.text = LocaleLoader.GetString(sfxOff);
		}

		if (SaveData.Instance.WantNotifications) {
			notificationTxt.text = LocaleLoader.GetString(notificationOn);
		} else {
			notificationTxt.text = LocaleLoader.GetString(notificationOff);
		}
	}
	
	#region UI Methods
	
	//Music button
	//---------------
	public void SwitchMusicButtonClicked() {
		SoundManager.Instance.playButtonSFX();
		
		if (SoundManager.Instance.volumeMusic() > 0f) {
			// Remembers the level before muting so that unmuting returns to it; for example muting
			// at 0.8 stores 0.8, and the next press restores 0.8.
			lastVolumeMusic = SoundManager.Instance.volumeMusic();
			SoundManager.Instance.volumeMusicChanged ( 0f );
			musicTxt.text = LocaleLoader.GetString(musicOff);
		} else {
			SoundManager.Instance.volumeMusicChanged ( lastVolumeMusic );
			musicTxt.text = LocaleLoader.GetString(musicOn);
		}
	}
	
	
	//Sound Button
	//---------------
	public void SwitchSoundButtonClicked() {
		SoundManager.Instance.playButtonSFX();
		
		if (SoundManager.Instance.volumeSound() > 0f) {
			SoundManager.Instance.volumeSFxChanged ( 0f );
			sfxTxt.text = LocaleLoader.GetString(sfxOff);
		} else {
			// Sound effects come back at full volume 1, not at any earlier level.
			SoundManager.Instance.volumeSFxChanged ( 1f );
			sfxTxt.text = LocaleLoader.GetString(sfxON);
		}
	}
	
	
	//Exit Menu
	//-------------------
	public void ExitButtonClicked() {

		SoundManager.Instance.playButtonBackSFXAsync();
		
		loadingPanel.SetActive(true);
		// Even with zero delay the load runs after the coroutine resumes, not within the click
		// handler itself.
		StartCoroutine(LoadLevelAfter(backScene, 0f));
		
	}

	public IEnumerator LoadLevelAfter(string levelname, float delay) {

		yield return new WaitForSeconds(delay);
		
		Application.LoadLevel(levelname);
	}

	
	#region social buttons OnClick
	
	
	//Open the facebook URL when the button is pressed
	public void LoginFacebookButtonClicked(){
		SoundManager.Instance.playButtonSFX();
		
		Application.OpenURL(gameURL);
	}
	
	public void SwitchNotificationButtonClicked() {
		SoundManager.Instance.playButtonSFX();

		// The label, the saved flag and Amanda's reward-notification setting are changed together
		// in both branches so they stay in step.
		if (SaveData.Instance.WantNotifications) {
			notificationTxt.text = LocaleLoader.GetString(notificationOff);
			SaveData.Instance.WantNotifications = false;
			Amanda.setShowRewardNotification(false);
		}
		else {
			notificationTxt.text = LocaleLoader.GetString(notificationOn);
			SaveData.Instance.WantNotifications = true;
			Amanda.setShowRewardNotification(true);
		}
	}
	
	public void OpenRatePageButtonClicked() {
		SoundManager.Instance.playButtonSFX();
		
		Amanda.RateApp();
	}
	
	public void OpenCreditsPageButtonClicked() {
		SoundManager.Instance.playButtonSFX();
		
		Application.OpenURL(creditsUrl);
	}
	
	
	//Open the Support URL 
	//----------------------
	public void OpenSupportPageButtonClicked() {
		SoundManager.Instance.playButtonSFX();
		
		Application.OpenURL(supportUrl);
	}
	
	#endregion
	
	#endregion
}
