namespace LegendLauncher.Core.GameColor;

// Pure fixed-point math for the renderer's color processing.
public static class GameColorMath {
    // Blend each pixel's color channels toward its own luminance by the given
    // saturation (0 = grayscale, 100 = unchanged). Alpha is preserved. Input and
    // output are premultiplied 32-bpp ARGB pixels, the native GDI+ layout on
    // little-endian Windows.
    //
    // The blend runs in a power-of-two working unit (256 = 1 << 8).
    const int WorkingUnit = 256;

    public static void Desaturate(
        Span<uint> pixels,
        int saturation) {
        int normalized = GameColorChannel.Clamp(saturation);
        if (normalized >= GameColorChannel.Original) {
            return;
        }
        // Maps 0..100 onto 0..256, e.g. 50 gives 128; integer division makes 99 give 253.
        int s = normalized * WorkingUnit / GameColorChannel.Original;
        for (int i = 0; i < pixels.Length; i++) {
            uint pixel = pixels[i];
            int b = (int)(pixel & 255);
            int g = (int)((pixel >> 8) & 255);
            int r = (int)((pixel >> 16) & 255);
            // The weights sum to 256, so gray stays in 0..255; white gives 255 * 256 >> 8 = 255.
            int gray = (r * 77 + g * 150 + b * 29) >> 8;
            // With s below 256 the result lies between gray and the old channel, so it fits a byte
            // without masking and stays no larger than alpha.
            r = gray + (((r - gray) * s) >> 8);
            g = gray + (((g - gray) * s) >> 8);
            b = gray + (((b - gray) * s) >> 8);
            pixels[i] = (pixel & 0xFF000000) | ((uint)r << 16) | ((uint)g << 8) | (uint)b;
        }
    }

    // Desaturates a premultiplied 32-bpp ARGB bitmap in place. strideBytes is the
    // surface pitch as GDI+ reports it, which can be larger than width * 4.
    public static unsafe void Desaturate(
        nint bits,
        int strideBytes,
        int width,
        int height,
        int saturation) {
        // A null pointer or an empty surface leaves memory untouched.
        if (bits == 0 || width <= 0 || height <= 0) {
            return;
        }
        for (int y = 0; y < height; y++) {
            // Widening y before multiplying keeps the row offset from overflowing int on tall
            // surfaces.
            Desaturate(new Span<uint>((void*)(bits + (nint)y * strideBytes), width), saturation);
        }
    }
}
