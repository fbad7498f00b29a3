/*
 * Tests GameZoom: how ComputeScale turns a choice, screen size and monitor scale into a scale
 * factor, how Normalize clamps choices, and how the writer and reader pass a value between them.
 */
namespace LegendLauncher.Core.Tests;

using LegendLauncher.Core.GameDisplay;
using Xunit;

public class GameZoomTests {
    [Fact]
    public void AutomaticFollowsTheMonitorScale() {
        Assert.Equal(1.5, GameZoom.ComputeScale(GameZoom.Automatic, 3840, 2160, 1.5));
    }

    [Fact]
    public void ExplicitChoiceIsCappedToKeepTheMinimumLogicalWindow() {
        // At 300% the screen would leave 1080 / 3 = 360 logical rows, so the result is capped
        // instead; the expected 1.8 equals 1080 / 600.
        Assert.Equal(1.8, GameZoom.ComputeScale(300, 1920, 1080, 1.0), 9);
    }

    /// <summary>
    /// Covers an Automatic scale near 1, the Original choice, a NaN monitor scale, a 1024 x 600
    /// screen and non-positive sizes, and each case gives 1.0.
    /// </summary>
    [Theory]
    [InlineData(GameZoom.Automatic, 1920, 1080, 1.04)]
    [InlineData(GameZoom.Original, 1920, 1080, 2.0)]
    [InlineData(GameZoom.Automatic, 1920, 1080, double.NaN)]
    [InlineData(200, 1024, 600, 1.0)]
    [InlineData(200, 0, 1080, 1.0)]
    [InlineData(200, 1920, -1, 1.0)]
    public void ComputeScaleReturnsOneWhenScalingIsNotUseful(int choice, int width, int height, double monitorScale) {
        Assert.Equal(1.0, GameZoom.ComputeScale(choice, width, height, monitorScale));
    }

    /// <summary>
    /// In these cases 0 passes through unchanged, while other choices are clamped into the range
    /// 100 to 300.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(50, 100)]
    [InlineData(175, 175)]
    [InlineData(400, 300)]
    public void NormalizeKeepsAutomaticAndClampsTheRest(int choice, int expected) {
        Assert.Equal(expected, GameZoom.Normalize(choice));
    }

    [Fact]
    public void ReaderSeesWhatTheWriterPublished() {
        string mapName = $@"Local\LegendLauncher.Tests.{Guid.NewGuid():N}";
        using var writer = new GameZoom.Writer(mapName);
        using var reader = new GameZoom.Reader(mapName);

        writer.Publish(150);

        // Off Windows the reader reports Automatic rather than 150.
        Assert.Equal(OperatingSystem.IsWindows() ? 150 : GameZoom.Automatic, reader.Current);
    }
}
