/*
 * A single shared instance whose CloseBusDoor plays the MasterAudio sound named CloseBusDoor.
 */
using DarkTonic.MasterAudio;

/// <summary>
/// 环境音效
/// </summary>
public class SoundsStmosphere
{
    public static readonly SoundsStmosphere Instance = new SoundsStmosphere();

    public void CloseBusDoor()
    {
        MasterAudio.PlaySound("CloseBusDoor");
    }
}
