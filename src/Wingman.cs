using SkyGameKit;

/// <summary>
/// The player's wingman. It shoots until LockShot.
/// </summary>
public class Wingman : SgkSingleton<Wingman>
{
    public bool lockShot;

    public void LockShot()
    {
        lockShot = true;
    }
}
