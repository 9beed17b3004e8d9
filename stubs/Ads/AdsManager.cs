// Stand-in for the ad service (the game's AdsManager over the Fyber SDK): no ads here. It prints each call
// `[ads] Method(args)`; no banner is shown; an interstitial is "closed" at once (its callback runs once, before
// ShowInterstitial returns true); no rewarded video is available (ShowVideoRewarded answers false) unless a test
// sets the stub-only AdsManager.TestGrantVideo: the next video is then watched to the end and granted.
using System;

namespace Fyber { }
namespace Com.FyberMarketplace.Demo { }

public class AdsManager {
	public static readonly AdsManager Instance = new AdsManager ();
	public static bool TestGrantVideo;	// stub-only, for tests: the next rewarded video is available and granted

	static void Print (string call) { UnityEngine.Engine.Print ("[ads] " + call); }

	public void LoadRewardedVideo () { Print ("LoadRewardedVideo()"); }
	public void LoadVideo () { Print ("LoadVideo()"); }
	public void TestSuite () { Print ("TestSuite()"); }

	public bool ShowBanner (string sceneName) {
		Print ("ShowBanner(" + sceneName + ")");
		return false;
	}

	public bool ShowInterstitial (Amanda.doActionAfterThis callback) {
		Print ("ShowInterstitial()");
		callback ();
		return true;
	}

	public bool ShowVideoRewarded (Action<VideoRewardResponse> callback) {
		Print ("ShowVideoRewarded()");
		if (!TestGrantVideo) return false;
		TestGrantVideo = false;
		callback (VideoRewardResponse.REWRD_GRANTED);
		return true;
	}
}
