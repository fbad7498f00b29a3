/*
 * Checks that a reader opened on the same map name sees a value published through
 * GameColorChannel.
 */
namespace LegendLauncher.Core.Tests;

using LegendLauncher.Core.GameColor;
using Xunit;

public class GameColorChannelTests {
    [Fact]
    public void ReaderSeesWhatTheWriterPublished() {
        string mapName = $@"Local\LegendLauncher.Tests.{Guid.NewGuid():N}";
        using var writer = new GameColorChannel.Writer(mapName);
        using var reader = new GameColorChannel.Reader(mapName);

        writer.Publish(40);

        // Off Windows the reader reports Original instead of the published 40.
        Assert.Equal(OperatingSystem.IsWindows() ? 40 : GameColorChannel.Original, reader.Current);
    }
}
