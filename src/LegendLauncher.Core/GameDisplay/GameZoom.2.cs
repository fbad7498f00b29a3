using System.IO.MemoryMappedFiles;

namespace LegendLauncher.Core.GameDisplay;

/// <summary>
/// Game display zoom: the scale derived from the chosen zoom, and the named
/// mapping through which the launcher hands the zoom choice to the game.
/// </summary>
public static class GameZoom
{
    /// <summary>Follow the monitor's own scale.</summary>
    public const int Automatic = 0;
    /// <summary>Original zoom, no scaling.</summary>
    public const int Original = 100;
    /// <summary>
    /// Non-automatic choices are clamped into Original–Maximum.
    /// </summary>
    public const int Maximum = 300;
    /// <summary>The smallest logical window the scale may leave.</summary>
    public const int MinimumLogicalWidth = 1000;
    /// <summary>
    /// Together with the width, this bounds how far the scale may shrink the window.
    /// </summary>
    public const int MinimumLogicalHeight = 600;

    /// <summary>Scales below this are treated as no scaling at all.</summary>
    const double SmallestUsefulScale = 1.05;

    /// <summary>The zoom choices offered in the settings.</summary>
    public static IReadOnlyList<int> Choices { get; } = [0, 100, 125, 150, 175, 200, 250, 300];

    /// <summary>Automatic follows the monitor scale; the result is 1.0 whenever
    /// scaling would not be useful.</summary>
    public static double ComputeScale(int choice, int physicalWidth, int physicalHeight, double monitorScale)
    {
        if (physicalWidth <= 0 || physicalHeight <= 0)
        {
            return 1.0;
        }

        int clamped = Normalize(choice);
        // The monitor scale may be NaN or infinite; either yields 1.0.
        double scale = clamped == Automatic ? monitorScale : clamped / 100.0;
        if (!double.IsFinite(scale) || scale < SmallestUsefulScale)
        {
            return 1.0;
        }

        // Cap the scale so the logical window never falls below its minimum size.
        double ceiling = Math.Min(physicalWidth / 1000.0, physicalHeight / 600.0);
        // E.g. 1920×1080 at choice 200 gives a ceiling of min(1.92, 1.8), so 1.8.
        double effective = Math.Min(scale, ceiling);
        // E.g. 1024×768 caps at 1.024, below 1.05, so no scaling.
        return effective < SmallestUsefulScale ? 1.0 : effective;
    }

    /// <summary>
    /// 0 stays Automatic; 50 becomes 100, 400 becomes 300. Values between the offered choices pass
    /// through.
    /// </summary>
    public static int Normalize(int choice) => choice == Automatic ? Automatic : Math.Clamp(choice, Original, Maximum);

    /// <summary>Named pagefile mapping shared by launcher and game.</summary>
    public const string MapName = @"Local\ValsatroLauncher.GameZoom.v1";

    /// <summary>Layout: offset 0 = zoom choice, offset 4 = readiness word.</summary>
    const int Size = 8;
    /// <summary>
    /// Differs from the colour channel's word, so a reader on the wrong mapping sees nothing
    /// published.
    /// </summary>
    const int Ready = 0x315A5255;

    /// <summary>Launcher side: publishes the zoom choice. Outside Windows, or when
    /// the mapping cannot be opened, it is a silent no-op.</summary>
    public sealed class Writer : IDisposable
    {
        private readonly MemoryMappedFile? _map;
        private readonly MemoryMappedViewAccessor? _view;

        public Writer(string mapName = MapName)
        {
            if (!OperatingSystem.IsWindows())
            {
                return; // no zoom anywhere else; no map, no marker, no write
            }
            try
            {
                _map = MemoryMappedFile.CreateOrOpen(mapName, Size);
                // A failure leaves _view null, so Publish writes nothing.
                _view = _map.CreateViewAccessor(0, Size);
            }
            catch (IOException)
            {
                // The launcher stays usable without the mapping.
                _map?.Dispose();
                _map = null;
            }
            catch (UnauthorizedAccessException)
            {
                _map?.Dispose();
                _map = null;
            }
        }

        public void Publish(int choice)
        {
            _view?.Write(0, Normalize(choice));
            // The readiness word is written after the choice, matching the reader's check order.
            _view?.Write(4, Ready);
        }

        public void Dispose()
        {
            _view?.Dispose();
            _map?.Dispose();
        }
    }

    /// <summary>Game side, ported for tests: reads the published zoom choice, or
    /// Automatic when nothing complete has been published.</summary>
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
                    return Automatic; // launcher not running
                }
                // Until Publish runs, word 1 is not Ready, so the game follows the monitor.
                if (_view!.ReadInt32(4) != Ready)
                {
                    return Automatic; // partial ⇒ nothing published
                }
                // Normalized again because any process holding the mapping can write word 0.
                return Normalize(_view.ReadInt32(0));
            }
        }

        // A failed open is NOT cached: it is retried at most once per second.
        bool TryOpen()
        {
            long now = Environment.TickCount64;
            if (now < _nextAttempt || !OperatingSystem.IsWindows())
            {
                return false;
            }
            // One attempt per second, e.g. a failure at 5000 ms blocks until 6000 ms.
            _nextAttempt = now + 1000;
            try
            {
                _map = MemoryMappedFile.OpenExisting(_mapName, MemoryMappedFileRights.Read);
                _view = _map.CreateViewAccessor(0, Size, MemoryMappedFileAccess.Read);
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
