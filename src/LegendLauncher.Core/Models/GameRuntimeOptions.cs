namespace LegendLauncher.Core.Models;

/// <summary>
/// Value record pairing the game's render quality with its window mode.
/// </summary>
public sealed record GameRuntimeOptions(GameRenderQuality RenderQuality, GameWindowMode WindowMode);
