// The disciplines in GameMaster.GameMode order, without menu: (DisciplinesEnumerator)(GameMode - 1).
public enum DisciplinesEnumerator {
	/// <summary>
	/// Values are indexes into SaveData's disciplinesTimes, and their count is that array's length.
	/// </summary>
	sprint100,
	sprint400,
	hurdling110,
	longJump,
	poleVault,
	javelinThrow,
	hammerThrow
}
