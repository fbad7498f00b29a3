namespace LegendLauncher.Core.Models;

/// <summary>Rendering quality the game is started with.</summary>
public enum GameRenderQuality
{
    /// <summary>
    /// Low is value 0 and thus the enum's default.
    /// </summary>
    Low,
    AutoLow,
    AutoHigh,
    High,
}

/// <summary>How the game window is presented.</summary>
public enum GameWindowMode
{
    Opaque,
    Direct,
}
