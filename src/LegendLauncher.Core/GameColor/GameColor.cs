using System.IO.MemoryMappedFiles;

namespace LegendLauncher.Core.GameColor;

/// <summary>
/// Game colour saturation channel: a named pagefile mapping whose word 0 is the
/// 0–100 saturation percent (0 = greyscale, 100 = vanilla) and whose word 1 is
/// the readiness word. The launcher writes word 0 first and the readiness word last.
/// </summary>
public static class GameColorChannel
{
    /// <summary>No desaturation, vanilla colours.</summary>
    public const int Original = 100;

    /// <summary>Named colour mapping shared by launcher and game.</summary>
    public const string MapName = @"Local\ValsatroLauncher.GameColor.v1";

    /// <summary>8 bytes: word 0 percent, word 1 readiness word.</summary>
    const int Size = 8;

    /// <summary>
    /// Value of the readiness word. The reader treats anything else in word 1 as nothing published,
    /// and so a fresh zero-filled mapping reads as vanilla.
    /// </summary>
    const int Ready = 0x31435255;

    /// <summary>Clamps the saturation to 0–100.</summary>
    public static int Clamp(int saturation)
        => Math.Clamp(saturation, 0, Original);

    /// <summary>Launcher side. On Windows it best-effort maps and publishes; elsewhere it
    /// is a silent no-op.</summary>
    public sealed class Writer : IDisposable
    {
        /// <summary>
        /// Both stay null off Windows or when mapping fails, which turns Publish into a no-op.
        /// </summary>
        private readonly MemoryMappedFile? _map;
        private readonly MemoryMappedViewAccessor? _view;

        public Writer(string mapName = MapName)
        {
            if (!OperatingSystem.IsWindows())
            {
                return; // no colour work anywhere else; no map, no marker, no write
            }
            try
            {
                // CreateOrOpen opens the existing mapping if one was already created under this
                // name, so both sides share the same 8 bytes.
                _map = MemoryMappedFile.CreateOrOpen(mapName, Size);
                _view = _map.CreateViewAccessor(0, Size);
            }
            catch (IOException)
            {
                // If the view cannot be created, the map is released so no half-open mapping is
                // kept.
                _map?.Dispose();
                _map = null;
            }
            catch (UnauthorizedAccessException)
            {
                _map?.Dispose();
                _map = null;
            }
        }

        public void Publish(int saturation)
        {
            // Clamped here so the shared word only ever holds 0–100.
            _view?.Write(0, Clamp(saturation));
            // Written after the percent, so a complete-looking channel never carries an unwritten
            // percent.
            _view?.Write(4, Ready);
        }

        public void Dispose()
        {
            _view?.Dispose();
            _map?.Dispose();
        }
    }

    /// <summary>Game side, ported for tests: reads the published saturation, or
    /// vanilla when nothing complete has been published.</summary>
    public sealed class Reader : IDisposable
    {
        private readonly string _mapName;
        private MemoryMappedFile? _map;
        private MemoryMappedViewAccessor? _view;
        private long _nextAttempt;

        public Reader(string mapName = MapName) => _mapName = mapName;

        public int Current
        {
            get
            {
                if (_view is null && !TryOpen())
                {
                    return Original; // launcher not running: vanilla
                }
                // Until Publish has run, word 1 is not Ready, so the game stays vanilla.
                if (_view!.ReadInt32(4) != Ready)
                {
                    return Original; // partial ⇒ vanilla
                }
                // Clamped again because any process holding the mapping can write word 0.
                return Clamp(_view.ReadInt32(0));
            }
        }

        // A failed open is NOT cached: it is retried at most once per second.
        bool TryOpen()
        {
            // TickCount64 is monotonic milliseconds and does not wrap, unlike TickCount.
            long now = Environment.TickCount64;
            if (now < _nextAttempt || !OperatingSystem.IsWindows())
            {
                return false;
            }
            // Set before trying, so a failure at 5000 ms blocks retries until 6000 ms. After a
            // success _view is set and TryOpen is not reached again.
            _nextAttempt = now + 1000;
            try
            {
                // Opened read-only. A missing mapping throws FileNotFoundException, which the
                // IOException handler catches.
                _map = MemoryMappedFile.OpenExisting(
                    _mapName, MemoryMappedFileRights.Read);
                _view = _map.CreateViewAccessor(0, Size,
                    MemoryMappedFileAccess.Read);
                return true;
            }
            catch (IOException)
            {
                _map?.Dispose();
                _map = null;
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                _map?.Dispose();
                _map = null;
                return false;
            }
        }

        public void Dispose()
        {
            _view?.Dispose();
            _map?.Dispose();
        }
    }
}

/// <summary>
/// The colour saturation filter math. Percent p maps to the 8.8 fixed-point
/// factor f = p*256/100. Per pixel, the integer luma
/// L = (77R + 150G + 29B) >> 8, then each channel becomes
/// <c>L + ((c − L)*f >> 8)</c>. Pixels are 0xAARRGGBB; alpha is kept.</summary>
public static class GameColorMath
{
    /// <summary>Desaturates the pixels in place by the 0–100 percent (clamped; 100
    /// leaves them unchanged).</summary>
    public static void Desaturate(Span<uint> pixels, int saturation)
    {
        int percent = GameColorChannel.Clamp(saturation);
        // At 100 the factor would be 256, an identity, so the loop is skipped.
        if (percent >= GameColorChannel.Original)
        {
            return;
        }

        // 8.8 factor stays 0–253 here, e.g. 50 gives 128 and 0 gives 0, which leaves pure luma.
        int factor = percent * 256 / GameColorChannel.Original;
        for (int index = 0; index < pixels.Length; index++)
        {
            uint p = pixels[index];
            int blue = (int)p & 0xff;
            int green = (int)(p >> 8) & 0xff;
            int red = (int)(p >> 16) & 0xff;

            // Integer luma: weights 77/150/29 in 8.8 fixed point (Σ = 256).
            int luma = (red * 77 + green * 150 + blue * 29) >> 8;

            // The shift floors negative products, yet each result stays between c and luma, so no
            // masking is needed. E.g. RGB 200,100,50 at 50%: luma 124, giving 162,112,87.
            red = luma + ((red - luma) * factor >> 8);
            green = luma + ((green - luma) * factor >> 8);
            blue = luma + ((blue - luma) * factor >> 8);

            // Alpha byte is copied unchanged from the source pixel.
            pixels[index] = (p & 0xff000000u)
                | ((uint)red << 16) | ((uint)green << 8) | (uint)blue;
        }
    }

    /// <summary>Desaturates a raw 32-bit pixel buffer whose rows lie strideBytes
    /// bytes apart. The caller owns the buffer memory.</summary>
    public static unsafe void Desaturate(nint bits, int strideBytes, int width, int height, int saturation)
    {
        // A null pointer or an empty size leaves the buffer untouched.
        if (bits == 0 || width <= 0 || height <= 0)
        {
            return;
        }
        for (int row = 0; row < height; row++)
        {
            // The row offset is computed in nint so row × stride cannot overflow int. Only width
            // pixels per row are touched, so stride padding is left alone.
            var pixels = new Span<uint>((void*)(bits + (nint)row * strideBytes), width);
            Desaturate(pixels, saturation);
        }
    }
}
