/*
 * Thin wrappers that send a message to Unity's log as info, warning or error.
 */
using UnityEngine;

public static class Log {

	public static void D (object message) {
		Debug.Log (message);
	}

	public static void W (object message) {
		Debug.LogWarning (message);
	}

	public static void E (object message) {
		Debug.LogError (message);
	}
}
