// Stand-in for the Amanda library's permission helper (Java com.rentevio.amanda.permissions.PermissionManager),
// reached through the Android bridge: asking grants the write permission (the user says yes), kept as a
// marker file in the data folder as Android keeps a granted permission across starts.
using System.IO;
using UnityEngine;

namespace com.rentevio.amanda.permissions {
	public static class PermissionManager {
		static string Marker { get { return Path.Combine (Application.persistentDataPath, "amanda-write-permission"); } }

		public static bool HasWriteExternalPermission (AndroidJavaObject activity) { return File.Exists (Marker); }

		public static bool AskForWriteExternalPermission (AndroidJavaObject activity) {
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllText (Marker, "granted");
			return true;
		}
	}
}
