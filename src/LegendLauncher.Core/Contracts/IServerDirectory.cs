/*
 * Declares a cancellable fetch of a platform's ServerCatalog; userId defaults to 0.
 */
namespace LegendLauncher.Core.Contracts;

using LegendLauncher.Core.Models;

public interface IServerDirectory {
    Task<ServerCatalog> GetServersAsync(
        PlatformDefinition platform,
        long userId = 0,
        CancellationToken cancellationToken = default);
}
