/*
 * Discipline-selection screen: each load handler plays a click sound, shows the loading panel,
 * stores the chosen discipline's scene name in SaveData.Instance.InBetweenScenesLoadScene and
 * switches to loadingLevel. When the screen is enabled again, centerLastDiscipline reads that same
 * stored name and scrolls the horizontal list to the button of the last chosen discipline. The
 * button RectTransforms and scene-name fields must stay paired, because matching the stored name
 * against them is how the scroll target is found.
 */
using UnityEngine;

using UnityEngine.UI;




public class DisciplineSelector : AbstractGameMaster {

	public RectTransform sprint100Btn;
	public RectTransform sprint110Btn;
	public RectTransform sprint400Btn;
	
	public RectTransform javelinBtn;
	public RectTransform poleBtn;
	public RectTransform hammerBtn;
	public RectTransform jumpBtn;
	
	//The scroller
	//-------------
	public ScrollRect scroll;
	
	public RectTransform scrollTransform;
	
	
	
	//The Disciplines to Load
	//-------------------------
	public string sprint100mtsScene = "ZO-100";
	public string sprint110mtsScene = "ZO-110";
	public string sprint400mtsScene = "ZO-400";
	public string javelinScene = "ZO-javaline";
	public string poleScene = "pole";
	public string hammerScene = "ZO-Hammer";
	public string longJumpScene = "ZO-JumpNewArt";
	
	public string loadingLevel = "ZO-Loading";

	
	
	/// <summary>
	/// Maps the button's x offset to a normalized scroll position by dividing it by the scroll
	/// content's x offset plus its width, then taking the absolute value; for example a button at x
	/// = 600 in content at x = 0 that is 1200 wide gives 0.5, the middle of the scroll range.
	/// </summary>
	public void CenterToItem(RectTransform obj) {
		

		float x = obj.anchoredPosition.x;

		x = x / (scrollTransform.anchoredPosition.x + scrollTransform.sizeDelta.x);

		scroll.horizontalNormalizedPosition = Mathf.Abs(x);
		Log.D(x);
	}
	
	void OnEnable() {
		SoundManager.Instance.playMusic(SoundManager.Instance.menuMusic);
		
		// centerLastDiscipline is called by name through Invoke, so renaming it breaks this call
		// without a compile error; the tiny delay runs it after OnEnable has returned rather than
		// inside it.
		Invoke("centerLastDiscipline", 0.001f);
	}
	
	public void load100mtsSprintDiscipline() {
		SoundManager.Instance.playButtonSFXAsync();
		
		loadingPanel.SetActive(true);
		// Stored before the scene change so that centerLastDiscipline can later find which button
		// to scroll to.
		SaveData.Instance.InBetweenScenesLoadScene = sprint100mtsScene;
		Application.LoadLevel(loadingLevel);
	}
	
	public void load110mtsHurlingDiscipline() {
		SoundManager.Instance.playButtonSFXAsync();
		
		loadingPanel.SetActive(true);
		SaveData.Instance.InBetweenScenesLoadScene = sprint110mtsScene;
		Application.LoadLevel(loadingLevel);
	}
	
	public void load400mtsSprintDiscipline() {
		SoundManager.Instance.playButtonSFXAsync();
		
		loadingPanel.SetActive(true);
		SaveData.Instance.InBetweenScenesLoadScene = sprint400mtsScene;
		Application.LoadLevel(loadingLevel);
	}
	
	public void loadLongJumpDiscipline() {
		SoundManager.Instance.playButtonSFXAsync();
		
		loadingPanel.SetActive(true);
		SaveData.Instance.InBetweenScenesLoadScene = longJumpScene;
		Application.LoadLevel(loadingLevel);
	}
	
	public void loadHammerDiscipline() {
		SoundManager.Instance.playButtonSFXAsync();
		
		loadingPanel.SetActive(true);
		SaveData.Instance.InBetweenScenesLoadScene = hammerScene;
		Application.LoadLevel(loadingLevel);
	}
	
	public void loadJavalineDiscipline() {
		SoundManager.Instance.playButtonSFXAsync();
		
		loadingPanel.SetActive(true);
		SaveData.Instance.InBetweenScenesLoadScene = javelinScene;
		Application.LoadLevel(loadingLevel);
	}
	
	public void loadPoleVaultDiscipline() {
		SoundManager.Instance.playButtonSFXAsync();
		
		loadingPanel.SetActive(true);
		SaveData.Instance.InBetweenScenesLoadScene = poleScene;
		Application.LoadLevel(loadingLevel);
	}
	
	#region UI input delegate
	
	public void goBack() {
		SoundManager.Instance.playButtonSFXAsync();
		
		loadingPanel.SetActive(true);
		Application.LoadLevel(backScene);
	}
	
	public void viewLeaderBoards() {
		SoundManager.Instance.playButtonSFXAsync();
	}
	
	#endregion
	
	public void centerLastDiscipline() {
		// With nothing stored there is no scroll; a name matching none of the fields below also
		// leaves the scroll as it is, and if two fields hold the same name the first branch wins.
		if (SaveData.Instance.InBetweenScenesLoadScene == null) return;
		
		if (SaveData.Instance.InBetweenScenesLoadScene.Equals(poleScene)) {
			CenterToItem(poleBtn);
		} else if (SaveData.Instance.InBetweenScenesLoadScene.Equals(javelinScene)) {
			CenterToItem(javelinBtn);
		}  else if (SaveData.Instance.InBetweenScenesLoadScene.Equals(hammerScene)) {
			CenterToItem(hammerBtn);
		}  else if (SaveData.Instance.InBetweenScenesLoadScene.Equals(sprint100mtsScene)) {
			CenterToItem(sprint100Btn);
		}  else if (SaveData.Instance.InBetweenScenesLoadScene.Equals(sprint110mtsScene)) {
			CenterToItem(sprint110Btn);
		}  else if (SaveData.Instance.InBetweenScenesLoadScene.Equals(sprint400mtsScene)) {
			CenterToItem(sprint400Btn);
		}  else if (SaveData.Instance.InBetweenScenesLoadScene.Equals(longJumpScene)) {
			CenterToItem(jumpBtn);
		}
	}
}
