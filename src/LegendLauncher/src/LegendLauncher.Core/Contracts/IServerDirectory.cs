using LegendLauncher.Core.Models;

namespace LegendLauncher.Core.Contracts;

/// <summary>Fetches the server catalog of a platform.</summary>
public interface IServerDirectory
{
    /// <summary>
    /// userId defaults to 0 when the caller supplies none.
    /// </summary>
    Task<ServerCatalog> GetServersAsync(PlatformDefinition platform, long userId = 0, CancellationToken cancellationToken = default);
}
