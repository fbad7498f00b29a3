/*
 * Declares async storing of a ServerCatalog and lookup by platform id, whose result is nullable.
 */
namespace LegendLauncher.Core.Contracts;

using LegendLauncher.Core.Models;

public interface IServerCatalogCache {
    Task<ServerCatalog?> GetAsync(string platformId, CancellationToken cancellationToken = default);

    Task SetAsync(ServerCatalog catalog, CancellationToken cancellationToken = default);
}
