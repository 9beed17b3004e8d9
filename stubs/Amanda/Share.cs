// Stand-in for the Amanda library's device helpers (Java com.rentevio.amanda.share.Utils, .SimpleShare), reached
// through the Android bridge, which prints each call: no mail app, store page or share sheet here. Files are
// written to the data folder (Application.persistentDataPath).
using UnityEngine;

namespace com.rentevio.amanda.share {
	public static class Utils {
		public static void SendEmail (AndroidJavaObject activity, string emailTo, string subject, string body) { }
		public static void RateApp (AndroidJavaObject activity) { }
		public static string GetExternalSDPath () { return Application.persistentDataPath; }
		public static string GetFolderToWrite (AndroidJavaObject activity) { return Application.persistentDataPath; }
		public static bool IsAndroidSixOrAbove () { return true; }
	}

	public static class SimpleShare {
		public static void SimpleShareTextNative (string tittle, string text, AndroidJavaObject activity) { }
		public static void SimpleShareDataImageNative (string pathToScreenshot, string tittle, string text, AndroidJavaObject activity) { }
	}
}
