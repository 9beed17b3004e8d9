// The scenes' names, as DisciplineSelector loads them.
public class ScenesNames {
	/// <summary>
	/// The three race values match the [Scene] names on Scenes.Race, so Scenes.Load builds those
	/// scenes from them.
	/// </summary>
	public const string Sprint100 = "ZO-100";
	public const string Sprint400 = "ZO-400";
	public const string Hurdling110 = "ZO-110";
	public const string LongJump = "ZO-JumpNewArt";
	public const string Hammer = "ZO-Hammer";
	public const string Javaline = "ZO-javaline";
	public const string Loading = "ZO-Loading";
}
