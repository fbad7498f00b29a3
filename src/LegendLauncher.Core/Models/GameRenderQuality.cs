/*
 * Four render quality levels, from Low through two automatic levels to High.
 */
namespace LegendLauncher.Core.Models;

public enum GameRenderQuality {
    Low,
    AutoLow,
    AutoHigh,
    High
}
