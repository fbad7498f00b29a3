namespace LegendLauncher.Core.Models;

/// <summary>
/// Record that identifies a platform definition by its string Id alone.
/// </summary>
public sealed record PlatformDefinition(string Id);
