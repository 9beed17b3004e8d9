// The answer of AdsManager.ShowVideoRewarded to its callback.
public enum VideoRewardResponse {
	FAILED,
	REWRD_GRANTED,
	VIDEO_SKYPED
}
