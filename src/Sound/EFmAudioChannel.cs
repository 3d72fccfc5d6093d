/*
 * Each channel gets its own AudioSource in FmAudioPlayer.
 */
namespace LorroMex.Sound
{
    public enum EFmAudioChannel
    {
        MiscGame,
        HUD
    }
}
