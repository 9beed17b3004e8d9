/*
 * Singleton that, on Android with rewards enabled, hands its inspector reward settings to
 * Amanda.InitReward. The notification body and title are replaced from the localization file
 * first. It then stores in static fields whether the game was opened from a reward notification
 * and, if so, the coins earned, so any scene can read them without a reference. Private helpers
 * treat '^' or '¨' as separators between alternative notification bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RewardManager : MonoBehaviour {

	[HeaderAttribute("Android")]
	public bool enableRewards = true;
	public bool RewardAutoConsumable;

	[HeaderAttribute("Data from Android")]
	public static bool GameOpenFromRewardNotification = false;
	public static int CoinsEarned = 0;

	[HeaderAttribute("Reward Configuration")]
	public string NotificationBody = "NotificationBody";
	public string NotificationPreview = "NotificationPreview";
	public string NotificationTittle = "NotificationTittle";
	public string CurrencyName = "CurrencyName";
	public string PopupBody = "PopupBody";
	public string PopupButtonText = "PopupButtonText";
	public string PopupTitle = "PopupTittle";
	public int HourToShowFrom = 9;
	public int HourToShowTo = 23;
	public int MaxReward = 100;
	public int MinReward = 50;
	public bool Sound = true;
	public bool Vibrate = true;
	public int HoursBetweenRewards = 2;
	//si juego desde notificacion, resetar descartados
	public int DisableRewardAfterThisAmountOfTries = 2;
	//Min days to consider the user inactive and re-enable rewards (when next notification date comes)
	public int DaysInactiveToReEnableRewardNotification = 1;
	public int  DisableRewardNotificationAfterDays = 7;
	
	
	public static RewardManager Instance;

	private int notificationBodyIndex;
	
	void Awake()
	{
		// The first instance survives scene loads. Any later copy destroys itself and returns
		// before localization or initialization, so InitReward runs once per app run.
		if (Instance == null) {
			DontDestroyOnLoad(this.gameObject);
			Instance = this;

		} else {
			Destroy(this.gameObject);
			return;
		}

		// from localization file
		NotificationBody = LocaleLoader.GetString("ui.notification.body");
		NotificationTittle = LocaleLoader.GetString("ui.notification.title");

		if (Application.platform == RuntimePlatform.Android) {
			if (enableRewards) {
				Amanda.InitReward(NotificationBody, NotificationPreview, NotificationTittle, CurrencyName, PopupBody,
				                PopupButtonText, PopupTitle, HourToShowFrom, HourToShowTo, MaxReward, MinReward,
				                Sound, Vibrate, HoursBetweenRewards, DisableRewardAfterThisAmountOfTries,
				                DaysInactiveToReEnableRewardNotification, DisableRewardNotificationAfterDays,
				                RewardAutoConsumable);

					// Queried only after InitReward has received the configuration.
					GameOpenFromRewardNotification = Amanda.GameOpenFromRewardNotification();
					//obtenemos el numero de monedas definidas en el popup de los jugadores que ya no quiere
					if (GameOpenFromRewardNotification) {
						// Stays 0 unless the game was opened from a reward notification.
						CoinsEarned = Amanda.GetCoinsEarned();
					}
		   }
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		
	}
	
	void Start () {
	
	}
	
	void Update () {
		
	}

	public void CreateNotifications(DateTime from){
	}

	private void scheduleNotifications(DateTime startDate, TimeSpan timeIncrement, int quantity) {
	}
	
	private bool hasMultipleMessages(string rewardBody){
		return rewardBody.Contains("^");
	}
	
	private string getRewardBody(int index, string rewardBody){
		// Both '^' and '¨' separate bodies: "A^B¨C" splits into three, and index 2 returns "C". An
		// index at or past the count throws.
		rewardBody=rewardBody.Replace("^","¨");
		string[] bodies= rewardBody.Split(new char[] { '¨' });
		return bodies[index];
	}
	
	private int getAvailableNotificationBodies(string rewardBody){
		// A string with no separator counts as 1 body, and "A^B" counts as 2.
		rewardBody=rewardBody.Replace("^","¨");
		string[] bodies= rewardBody.Split(new char[] { '¨' });
		return bodies.Length;
	}
	
}
