namespace LegendLauncher.Core.Models;

/// <summary>
/// A point-in-time snapshot of the servers the launcher can show for one platform.
/// </summary>
public sealed record ServerCatalog(
    string PlatformId,
    IReadOnlyList<GameServer> All,
    IReadOnlyList<GameServer> Played,
    GameServer? Current,
    DateTimeOffset RetrievedAtUtc,
    ServerCatalogSource Source = ServerCatalogSource.Remote)
{
    /// <summary>
    /// Whether this catalog was restored from disk rather than returned by the
    /// directory host.
    /// </summary>
    public bool IsFromCache => Source == ServerCatalogSource.Cache;

    /// <summary>This snapshot, now attributed to disk.</summary>
    public ServerCatalog AsCached()
        => this with { Source = ServerCatalogSource.Cache };
}
