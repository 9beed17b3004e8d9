/*
 * Character selection screen. Start shows the saved character, matched by GameObject tag to
 * CurrentZombiePlayer's name, or for a new player index 6 with the back key locked and exit
 * hidden. The next and back buttons cycle charIndex and show that character's default stats.
 * Editing the name ends in OnEndEditName. If switching to another character would discard
 * progress, it opens a confirmation panel; otherwise it saves the character and name and navigates
 * on.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CharacterSelector : AbstractGameMaster
{
	private GameObject selectedCharacter;	
	public GameObject areyousurePanel;
	public GameObject btnAccept;
	public GameObject btnExit;

	public GameObject[] characters;
	//stats
	public int charIndex = 6;
	public Text country;
	public string nextScene = "ZO-Profile";
	public InputField playerName;

	public Image powerBar;
	public Image speedBar;
	public Image resistanceBar;
	public Image technicalBar;
	public Image selfesteemBar;
	
	void Start()
	{
		areyousurePanel.SetActive(false);
		playerName.interactable = false;
		if (SaveData.Instance.HasSelectedCharacter)
		{
			for(int i = 0; i < characters.Length; i++)
			{
				// The tag must equal the enum name of the saved character.
				if(characters[i].tag.Equals(SaveData.Instance.CurrentZombiePlayer.ToString()))
				{
					characters[i].SetActive(true);
					selectedCharacter = characters[i];
					charIndex = i;
				}
				else
				{
					characters[i].SetActive(false);
				}
			}
		}
		else
		{
			// A new player cannot leave with the back key or exit button, so a character must be
			// chosen.
			backButtonLocked = true;
			btnExit.SetActive(false);
			charIndex = 6; // Robb is the default character
			for(int i = 0; i < characters.Length; i++)
			{
				if(i == charIndex)
				{
					characters[i].SetActive(true);
					selectedCharacter = characters[i];
					charIndex = i;
				}
				else
				{
					characters[i].SetActive(false);
				}
			}
		}
		country.text = LocaleLoader.instance.getActualLanguage();
		// ChangeStatsZombie writes the character name into the input field, and the saved name
		// then overwrites it, so this order matters.
		ChangeStatsZombie (charIndex);
		playerName.text = SaveData.Instance.PlayerName;
		SoundManager.Instance.playMusic( SoundManager.Instance.characterMenuMusic);
	}
	
	public void goBack()
	{
		SoundManager.Instance.playButtonSFXAsync();
		loadingPanel.SetActive(true);
		Application.LoadLevel(backScene);
	}
	
	public void changeAvatarRequest()
	{
		SoundManager.Instance.playButtonSFXAsync();
		// cursor parpadeando 
		playerName.interactable = true;
		// The localized prompt acts as a marker. If the user leaves it or an empty field, the
		// character's name is used instead.
		playerName.text = LocaleLoader.GetString ("ui.inputname");
		playerName.ActivateInputField ();
		// Clearing listeners first keeps repeated taps from stacking several OnEndEditName
		// handlers.
		playerName.onEndEdit.RemoveAllListeners();
		playerName.onEndEdit.AddListener(delegate {
			OnEndEditName();
		});
		
	}
	
	public void OnEndEditName()
	{
		if(needToReset())
		{
			areyousurePanel.SetActive(true);
		}
		else
		{
			// Captured before saving, so navigation reflects whether a character existed when the
			// edit began.
			bool noHasSelectedPlayer = !SaveData.Instance.HasSelectedCharacter;
			changeAvatar(charIndex);
			if(!playerName.text.Equals(LocaleLoader.GetString("ui.inputname")) && !playerName.text.Equals(string.Empty))
			{
				// Names are cut to MaxNameLength: with 10, "Frankenstein" becomes "Frankenste".
				SaveData.Instance.PlayerName = playerName.text.Length > SaveData.Instance.MaxNameLength ? playerName.text.Substring(0, SaveData.Instance.MaxNameLength) : playerName.text;
			}
			else
			{
				SaveData.Instance.PlayerName = ConvertZombieImageOrderToZombieName(charIndex).ToString();
			}
			SaveData.Instance.Save();
			if (noHasSelectedPlayer) {
				// si vengo del link de profile, voy a profile, si no vuelvo para atras normal y dejo que el perfil decida si toca personaje.
				if (SaveData.Instance.nextSceneToLoad != null) {
					loadingPanel.SetActive(true);
					SoundManager.Instance.characterMenuMusic.Stop();
					SaveData.Instance.InBetweenScenesLoadScene = SaveData.Instance.nextSceneToLoad;
					Application.LoadLevel(ScenesNames.Loading);
					SaveData.Instance.nextSceneToLoad = null;
				} else {
					Application.LoadLevel (nextScene);
				}
			} else {
				goBack();
			}
		}
	}
	
	public bool needToReset()
	{
		// Compares the enum's integer value with charIndex, so ZombieNames values must follow the
		// order used by ConvertZombieImageOrderToZombieName. A reset is needed only when a
		// different character is picked and there is training progress or any discipline round.
		if(!SaveData.Instance.HasSelectedCharacter || ((int) SaveData.Instance.CurrentZombiePlayer) == charIndex)
		{
			// si no tiene ningun personaje permitimos la seleccion siempre y si el actual es igual no se resetea.
			return false;
		}
		// si he hecho el training tengo que resetear lo que hay.
		if(SaveData.Instance.TrainingCompletation > 0)
		{
			return true;
		}
		
		// si alguna disciplina tiene algun record tengo que resetear todo
		foreach (DisciplinesEnumerator type in Enum.GetValues(typeof(DisciplinesEnumerator))) {
			if (SaveData.Instance.GetDisciplineTimes (type).roundCount != 0){
				return true;
			}
		}
		
		return false;
	}

	private void changeAvatar(int order) {
		SaveData.Instance.CurrentZombiePlayer = ConvertZombieImageOrderToZombieName(order);
		Log.D ("Avatar changed to " + SaveData.Instance.CurrentZombiePlayer.ToString());
	}
	
	public void acceptAvatarChange() {
		SoundManager.Instance.playButtonAcceptSFXAsync();
		// The player's data is reset before the new character is stored, so the new choice is not
		// wiped.
		resetPlayer();
		changeAvatar(charIndex);
		areyousurePanel.SetActive(false);
		loadingPanel.SetActive(true);
		// redirigimos el flujo al loadingScene o a lo que tuviera pendiente previamente.
		if (SaveData.Instance.nextSceneToLoad != null) {
			SaveData.Instance.InBetweenScenesLoadScene = SaveData.Instance.nextSceneToLoad; 
			Application.LoadLevel (ScenesNames.Loading);
			SaveData.Instance.nextSceneToLoad = null;
		} else {
			Application.LoadLevel (nextScene);
		}
	}
	
	public void cancelAvatarChange() {
		SoundManager.Instance.playButtonSFXAsync();
		areyousurePanel.SetActive(false);
	}
	
	public static ZombieState.ZombieNames ConvertZombieImageOrderToZombieName(int order)
	{
		switch (order) 
		{
		case 0 :
			return ZombieState.ZombieNames.Otto;
		case 1:
			return ZombieState.ZombieNames.Fred;
		case 2:
			return ZombieState.ZombieNames.Kat;
		case 3:
			return ZombieState.ZombieNames.Gary;
		case 4:
			return ZombieState.ZombieNames.Candy;
		case 5:
			return ZombieState.ZombieNames.Jackie;
		case 6:
			return ZombieState.ZombieNames.Robb;
		case 7:
			return ZombieState.ZombieNames.Bones;
		// Any index outside 0 to 7 maps to Bones.
		default:
			return ZombieState.ZombieNames.Bones;
		}
	}
	
	private void resetPlayer()
	{
		SaveData.Instance.ResetZombiePlayer(charIndex);
		if(!playerName.text.Equals(LocaleLoader.GetString("ui.inputname")) && !playerName.text.Equals(string.Empty))
		{
			SaveData.Instance.PlayerName = playerName.text.Length > SaveData.Instance.MaxNameLength ? playerName.text.Substring(0, SaveData.Instance.MaxNameLength) : playerName.text;
		}
		else
		{
			SaveData.Instance.PlayerName = ConvertZombieImageOrderToZombieName(charIndex).ToString();
		}
		SaveData.Instance.Save();
	}
	
	public void buttonNextPressed ()
	{
		SoundManager.Instance.playButtonSFXAsync();
	
		charIndex ++;
		
		// Wraps around: with 8 characters, index 7 goes to 0, and the back button takes 0 to 7.
		if (charIndex == characters.Length)
		{
			charIndex = 0;
		}
		
		selectedCharacter.SetActive(false);
		characters[charIndex].SetActive(true);
		selectedCharacter = characters[charIndex];
		ChangeStatsZombie (charIndex);
	}
	
	public void buttonBackPressed ()
	{
		SoundManager.Instance.playButtonSFXAsync();
		
		charIndex --;
		
		if (charIndex < 0)
		{
			charIndex = characters.Length - 1;
		}
		
		selectedCharacter.SetActive(false);
		characters[charIndex].SetActive(true);
		selectedCharacter = characters[charIndex];
		
		ChangeStatsZombie (charIndex);
	}
	
	public void ChangePlayerName(string s){
		SaveData.Instance.PlayerName = s;
	}
	
	public void ChangeStatsZombie(int i){
		Player p = PlayerFactory.Instance.createDefaultZombie (i);
		// Stats are used directly as the bars' x scale, so a value of 0.5 draws a half-width bar.
		powerBar.rectTransform.localScale = new Vector3 (p.power, 1,1);
		resistanceBar.rectTransform.localScale = new Vector3 (p.resistance, 1,1);
		speedBar.rectTransform.localScale = new Vector3 (p.speed, 1,1);
		selfesteemBar.rectTransform.localScale = new Vector3 (p.selfesteem, 1,1);
		technicalBar.rectTransform.localScale = new Vector3 (p.technical, 1,1);
		// Replaces whatever is in the name field with the shown character's name.
		playerName.text = p.zombieName.ToString();
	}
	
}
