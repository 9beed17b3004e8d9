// The men's Olympic records (as of the Rio 2016 Games): seconds for the races, metres for the jumps and throws.
public class AchievementsRecords {

	private static AchievementsRecords instance;

	public static AchievementsRecords Instance {
		get {
			if (instance == null) {
				instance = new AchievementsRecords ();
			}
			return instance;
		}
	}

	public float sprint100OlympicRecord = 9.63f;		// Usain Bolt, London 2012
	public float sprint400OlympicRecord = 43.03f;		// Wayde van Niekerk, Rio 2016
	public float hurdling110OlympicRecord = 12.91f;		// Liu Xiang, Athens 2004
	public float longJumpOlympicRecord = 8.90f;			// Bob Beamon, Mexico 1968
	public float poleVaultOlympicRecord = 6.03f;		// Thiago Braz, Rio 2016
	public float javelinOlympicRecord = 90.57f;			// Andreas Thorkildsen, Beijing 2008
	public float hammerOlympicRecord = 84.80f;			// Sergey Litvinov, Seoul 1988
}
