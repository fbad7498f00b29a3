/*
 * Holds a single integer message code constant, SetMute, for game audio.
 */
namespace LegendLauncher.Core.Models;

public static class GameAudioMessage {
    public const int SetMute = 0x803B;
}
