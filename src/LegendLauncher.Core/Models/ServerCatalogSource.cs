/*
 * Two values recording whether a server catalog came from remote or cache.
 */
namespace LegendLauncher.Core.Models;

public enum ServerCatalogSource {
    Remote,
    Cache
}
