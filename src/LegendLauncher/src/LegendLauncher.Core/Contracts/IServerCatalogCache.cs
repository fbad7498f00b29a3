using LegendLauncher.Core.Models;

namespace LegendLauncher.Core.Contracts;

/// <summary>Keeps the last server catalog of each platform.</summary>
public interface IServerCatalogCache
{
    /// <summary>
    /// Looked up by platformId; SetAsync takes only the catalog itself.
    /// </summary>
    Task<ServerCatalog> GetAsync(string platformId, CancellationToken cancellationToken = default);

    Task SetAsync(ServerCatalog catalog, CancellationToken cancellationToken = default);
}
