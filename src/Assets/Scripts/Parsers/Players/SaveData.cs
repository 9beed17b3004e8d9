using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

// The player's progress, kept in Application.persistentDataPath/savedata.json. Saved as Unity's JsonUtility
// would: the public fields and the [SerializeField] private ones, of this class and of the classes they hold.
[System.Serializable]
public class SaveData
{
	private const string FileName = "savedata.json";
	private const float UntrainedPenalization = 0.9f;	// TrainingMaster: 0.9 + 0.1 * curve(completation)

	private static SaveData instance;

	public static SaveData Instance {
		get {
			// se lee del disco la primera vez (y si la carpeta de datos cambia)
			if (instance == null || instance.folder != Application.persistentDataPath) {
				instance = Load ();
			}
			return instance;
		}
	}

	// the next Instance reads the file again (a new start of the game in the same process)
	public static void Forget () {
		// Nothing is saved here; unsaved changes in the old instance are dropped.
		instance = null;
	}

	#region Saved
	/// <summary>
	/// Saved fields are written and read by field name, so renaming a field leaves its old saved
	/// value unread.
	/// </summary>
	public string PlayerName = ZombieState.ZombieNames.Robb.ToString ();
	[SerializeField]
	private ZombieState.ZombieNames currentZombiePlayer = ZombieState.ZombieNames.Robb;
	[SerializeField]
	private bool hasSelectedCharacter;
	public Player PlayerStats = new Player ();
	/// <summary>
	/// There is one entry per discipline, and the index is the DisciplinesEnumerator value.
	/// </summary>
	[SerializeField]
	private DisciplineTimes[] disciplinesTimes = NewDisciplinesTimes ();

	public float TrainingCompletation;
	public float TrainingPenalization = UntrainedPenalization;
	public bool FirstTrainingFreeEnable = true;
	public bool HasFingerTapped;
	public bool HasShared;
	public bool HasAskedForWritePermission;
	public bool HasRated;
	[SerializeField]
	private bool wantNotifications;

	// last match: the podium the awards scene shows
	public int PlayerPlace;
	public ZombieState.ZombieNames LastRoundFirstPlace;
	public ZombieState.ZombieNames LastRoundSecondPlace;
	public ZombieState.ZombieNames LastRoundThirdPlace;

	public float MusicVolume = 0.6f;
	public float SFXVolume = 1f;
	#endregion

	#region Not saved
	/// <summary>
	/// These are never saved, so every load starts them at these values.
	/// </summary>
	[NonSerialized] public int PointsForGold = 3;
	[NonSerialized] public int PointsForSilver = 2;
	[NonSerialized] public int PointsForBronze = 1;
	[NonSerialized] public int MaxNameLength = 10;

	// scene flow of this session
	[NonSerialized] public string nextSceneToLoad;
	[NonSerialized] public string InBetweenScenesLoadScene;
	[NonSerialized] private bool comingFromDiscipline;
	[NonSerialized] private string folder;
	#endregion

	public bool HasSelectedCharacter {
		get { return hasSelectedCharacter; }
	}

	// choosing a zombie with no progress (the first time, or when nothing is lost) gives its default stats
	public ZombieState.ZombieNames CurrentZombiePlayer {
		get { return currentZombiePlayer; }
		set {
			// Setting the same zombie again after a choice keeps its stats. Otherwise the stats
			// are rebuilt, and the medals in gameStats are carried over.
			if (!hasSelectedCharacter || value != currentZombiePlayer) {
				DisciplinesStats medals = PlayerStats.gameStats;
				PlayerStats = PlayerFactory.Instance.createDefaultZombie ((int)value);
				PlayerStats.gameStats = medals;
			}
			currentZombiePlayer = value;
			hasSelectedCharacter = true;
		}
	}

	// a setting: kept at once
	public bool WantNotifications {
		get { return wantNotifications; }
		set {
			wantNotifications = value;
			Save ();
		}
	}

	// the profile opens the training window once, when a discipline (or the menu's trainer) sent the player
	public bool ComingFromDiscipline {
		get {
			// Reading clears the flag, so only the first read after setting it returns true.
			bool coming = comingFromDiscipline;
			comingFromDiscipline = false;
			return coming;
		}
		set { comingFromDiscipline = value; }
	}

	public DisciplineTimes GetDisciplineTimes (int gameMode) {
		// gameMode counts from 1 (0 is the menu), so gameMode 1 reads sprint100's entry.
		return disciplinesTimes [gameMode - 1];
	}

	public DisciplineTimes GetDisciplineTimes (GameMaster.GameMode gameMode) {
		return disciplinesTimes [(int)gameMode - 1];
	}

	public DisciplineTimes GetDisciplineTimes (DisciplinesEnumerator discipline) {
		return disciplinesTimes [(int)discipline];
	}

	// the mark of the discipline being played
	public void addTime (float time) {
		GetDisciplineTimes (GameMaster.CurrentGameMode).addTime (time);
	}

	public int getTotalPoints () {
		return PlayerStats.gameStats.getTotalPoints ();
	}

	// a new player of that zombie (CharacterSelector's order): its default stats, no medals, marks or training
	public void ResetZombiePlayer (int zombie) {
		// zombie is the CharacterSelector order, used both for the factory and for the name.
		PlayerStats = PlayerFactory.Instance.createDefaultZombie (zombie);
		currentZombiePlayer = CharacterSelector.ConvertZombieImageOrderToZombieName (zombie);
		hasSelectedCharacter = true;
		disciplinesTimes = NewDisciplinesTimes ();
		TrainingCompletation = 0;
		TrainingPenalization = UntrainedPenalization;
	}

	public void Save () {
		// folder is set only by Load. The whole file is rewritten on each save.
		Directory.CreateDirectory (folder);
		File.WriteAllText (Path.Combine (folder, FileName), ToJson (this).ToJsonString (jsonOptions));
	}

	private static SaveData Load () {
		SaveData data = new SaveData ();
		data.folder = Application.persistentDataPath;
		string path = Path.Combine (data.folder, FileName);
		// With no file, every field keeps its initializer value.
		if (File.Exists (path)) {
			// A file that isn't valid JSON makes JsonNode.Parse throw, and Instance with it.
			FromJson (JsonNode.Parse (File.ReadAllText (path)), typeof(SaveData), data);
		}
		return data;
	}

	private static DisciplineTimes[] NewDisciplinesTimes () {
		// The length follows the enum, so new disciplines get entries in a fresh save.
		DisciplineTimes[] times = new DisciplineTimes[Enum.GetNames (typeof(DisciplinesEnumerator)).Length];
		for (int i = 0; i < times.Length; i++) {
			times [i] = new DisciplineTimes ((DisciplinesEnumerator)i);
		}
		return times;
	}

	#region JSON (Unity's serialization rules)
	/// <summary>
	/// Named literals let NaN or Infinity floats be written as strings instead of making the
	/// serializer throw.
	/// </summary>
	private static JsonSerializerOptions jsonOptions = new JsonSerializerOptions {
		WriteIndented = true,
		NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
	};

	private static IEnumerable<FieldInfo> SavedFields (Type type) {
		foreach (FieldInfo f in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			// A field is kept when it is public or [SerializeField], and not [NonSerialized] or
			// readonly. Statics and properties are never saved.
			if ((f.IsPublic || f.IsDefined (typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly) {
				yield return f;
			}
		}
	}

	private static JsonNode ToJson (object value) {
		if (value == null) {
			return null;
		}
		Type type = value.GetType ();
		if (type.IsEnum) {
			// Enums are saved by name. An old file holding a renamed member makes Enum.Parse throw
			// when it loads.
			return JsonValue.Create (value.ToString ());
		}
		if (type.IsPrimitive || value is string) {
			return JsonSerializer.SerializeToNode (value, type, jsonOptions);
		}
		if (value is Array) {
			JsonArray array = new JsonArray ();
			foreach (object item in (Array)value) {
				// Null items are written as JSON null.
				array.Add (ToJson (item));
			}
			return array;
		}
		JsonObject obj = new JsonObject ();
		foreach (FieldInfo f in SavedFields (type)) {
			obj [f.Name] = ToJson (f.GetValue (value));
		}
		return obj;
	}

	// reads node into current when there is one (its fields missing in the file keep their defaults)
	private static object FromJson (JsonNode node, Type type, object current) {
		if (node == null) {
			// A JSON null gives value types their zero and references null.
			return type.IsValueType ? Activator.CreateInstance (type) : null;
		}
		if (type.IsEnum) {
			return Enum.Parse (type, node.GetValue<string> ());
		}
		if (type.IsPrimitive || type == typeof(string)) {
			return node.Deserialize (type, jsonOptions);
		}
		if (type.IsArray) {
			JsonArray items = node.AsArray ();
			Array old = current as Array;
			// The array takes the file's length, not the default's. A file with 7 disciplines
			// loads 7 entries, even if the enum has more.
			Array array = Array.CreateInstance (type.GetElementType (), items.Count);
			for (int i = 0; i < items.Count; i++) {
				object oldItem = (old != null && i < old.Length) ? old.GetValue (i) : null;
				array.SetValue (FromJson (items [i], type.GetElementType (), oldItem), i);
			}
			return array;
		}
		// A new object is built without constructors or initializers, so fields absent from the
		// file are left at zero or null.
		object obj = current ?? RuntimeHelpers.GetUninitializedObject (type);
		JsonObject fields = node.AsObject ();
		foreach (FieldInfo f in SavedFields (type)) {
			// Keys missing from the file leave the current value as it is.
			if (fields.ContainsKey (f.Name)) {
				f.SetValue (obj, FromJson (fields [f.Name], f.FieldType, f.GetValue (obj)));
			}
		}
		return obj;
	}
	#endregion
}
