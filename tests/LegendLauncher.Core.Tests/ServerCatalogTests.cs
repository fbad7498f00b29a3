/*
 * Checks that AsCached returns a copy marked as coming from the cache and leaves the original
 * catalog's Remote source as it was.
 */
namespace LegendLauncher.Core.Tests;

using LegendLauncher.Core.Models;
using Xunit;

public class ServerCatalogTests {
    [Fact]
    public void AsCachedMarksTheCopyAsCachedAndKeepsTheRest() {
        var server = new GameServer();
        var catalog = new ServerCatalog("platform", [server], [], server, DateTimeOffset.UnixEpoch);

        var cached = catalog.AsCached();

        Assert.Equal(ServerCatalogSource.Cache, cached.Source);
        Assert.True(cached.IsFromCache);
        // Record equality against a with-copy that changes only Source proves that every other
        // member carried over.
        Assert.Equal(catalog with { Source = ServerCatalogSource.Cache }, cached);
        Assert.Equal(ServerCatalogSource.Remote, catalog.Source);
        Assert.False(catalog.IsFromCache);
    }
}
