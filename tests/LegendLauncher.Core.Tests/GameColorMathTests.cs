/*
 * Tests desaturation on a managed pixel array and on a raw strided buffer, checking grey blending,
 * alpha and row padding.
 */
namespace LegendLauncher.Core.Tests;

using LegendLauncher.Core.GameColor;
using Xunit;

public class GameColorMathTests {
    // r = 200, g = 100, b = 50, whose luminance is 124.
    const uint Orange = 0x80C86432;

    /// <summary>
    /// At 50 each channel moves halfway to 124: 200 becomes 162 (A2), 100 becomes 112 (70) and 50
    /// becomes 87 (57). Values of 100 and above leave the pixel unchanged.
    /// </summary>
    [Theory]
    [InlineData(0, 0x807C7C7Cu)]
    [InlineData(50, 0x80A27057u)]
    [InlineData(100, Orange)]
    [InlineData(150, Orange)]
    public void DesaturateBlendsTowardGreyAndKeepsAlpha(int saturation, uint expected) {
        uint[] pixels = [Orange, Orange];

        GameColorMath.Desaturate(pixels, saturation);

        Assert.Equal([expected, expected], pixels);
    }

    [Fact]
    public unsafe void RawBufferDesaturatesEveryRowAndLeavesThePaddingAlone() {
        // Two rows of two pixels, three pixels (12 bytes) apart.
        uint[] buffer = [Orange, Orange, Orange, Orange, Orange, Orange];

        fixed (uint* bits = buffer) {
            GameColorMath.Desaturate((nint)bits, 12, 2, 2, 0);
        }

        // Both rows turn the same grey as the zero-saturation case, while the third pixel of each
        // row stays Orange.
        Assert.Equal([0x807C7C7Cu, 0x807C7C7Cu, Orange, 0x807C7C7Cu, 0x807C7C7Cu, Orange], buffer);
    }
}
