/// <summary>
/// The PlayerPrefs key names.
/// </summary>
public class DataPlayerPrefs
{
    public const string KEY_TOP = "KEY_TOP";
    public const string KEY_SESSIONPLAY = "KEY_SESSIONPLAY";
    public const string KEY_LEVELCUR = "KEY_LEVELCUR";
    public const string KEY_STAR = "KEY_STAR";
}
