/*
 * Picks a display zoom scale for a game window and shares the user's zoom choice across processes
 * through an eight-byte named memory-mapped file. A choice is 0 for automatic or a percentage that
 * Normalize clamps to 100–300. ComputeScale turns a choice, the physical window size and the
 * monitor scale into a factor: it caps the factor so the logical area stays at least 1000 by 600,
 * and it returns 1 when the zoom would be negligible. Writer stores a normalized choice followed
 * by a ready marker. Reader opens the mapping lazily and retries at most once per second.
 */
namespace LegendLauncher.Core.GameDisplay;

using System.IO;
using System.IO.MemoryMappedFiles;

public static class GameZoom {
    /// <summary>
    /// Means "follow monitorScale" in ComputeScale, and is what Reader reports whenever it has no
    /// usable page.
    /// </summary>
    public const int Automatic = 0;
    public const int Original = 100;
    public const int Maximum = 300;
    /// <summary>
    /// Smallest logical width left after zooming; together with the height below, it caps how far
    /// ComputeScale will scale a window.
    /// </summary>
    public const int MinimumLogicalWidth = 1000;
    public const int MinimumLogicalHeight = 600;
    /// <summary>
    /// Any requested or capped scale below this is returned as exactly 1. For example, choice 100
    /// gives 1.0 and a monitor scale of 1.0 gives 1.
    /// </summary>
    const double SmallestUsefulScale = 1.05;

    /// <summary>
    /// Values offered for selection; Normalize also accepts values outside this list, so 130 stays
    /// 130.
    /// </summary>
    public static IReadOnlyList<int> Choices { get; } = [Automatic, Original, 125, 150, 175, 200, 250, Maximum];

    /// <summary>
    /// Only 0 keeps automatic; everything else is clamped. For example, -1 becomes 100, 400 becomes
    /// 300 and 175 stays 175.
    /// </summary>
    public static int Normalize(int choice) =>
        choice == Automatic ? Automatic : Math.Clamp(choice, Original, Maximum);

    public static double ComputeScale(
        int choice,
        int physicalWidth,
        int physicalHeight,
        double monitorScale) {
        // A zero or negative surface size gives no zoom rather than a division result of 0 or a
        // negative scale.
        if (physicalWidth <= 0 || physicalHeight <= 0) {
            return 1;
        }
        int normalized = Normalize(choice);
        // Automatic takes the monitor scale directly, such as 1.5; choice 150 becomes 150 / 100 =
        // 1.5.
        double requested = normalized == Automatic ? monitorScale : normalized / (double)Original;
        // A NaN or infinite monitor scale, or any request under 1.05, means no zoom.
        if (!double.IsFinite(requested) || requested < SmallestUsefulScale) {
            return 1;
        }
        // Largest scale that still leaves 1000 by 600 logical pixels. For example, 1920x1080 gives
        // min(1.92, 1.8) = 1.8, so a 200 choice is cut to 1.8.
        double maximumFit = Math.Min(
            physicalWidth / (double)MinimumLogicalWidth,
            physicalHeight / (double)MinimumLogicalHeight);
        double scale = Math.Min(requested, maximumFit);
        // The cap itself can fall under the threshold. For example, 1024x600 gives min(1.024, 1.0)
        // = 1.0, so 1 is returned.
        return scale < SmallestUsefulScale ? 1 : scale;
    }

    public const string MapName = @"Local\UrusLauncher.GameZoom.v1";
    /// <summary>
    /// Two Int32 slots: the choice at offset 0 and the ready marker at offset 4.
    /// </summary>
    const int Size = 8;
    /// <summary>
    /// Written at offset 4 after the choice; Reader treats any other value there as "not published
    /// yet".
    /// </summary>
    const int Ready = 0x315A5255; // URZ1

    // One writer (the launcher) and one reader (a game) share a fixed-format
    // file mapping. A stale, missing, or malformed page means 0 (automatic),
    // so a broken launcher never forces zoom on a future game.
    public sealed class Writer : IDisposable {
        readonly MemoryMappedFile? _map;
        readonly MemoryMappedViewAccessor? _view;

        public Writer(string mapName = MapName) {
            // Off Windows both fields stay null, so Publish silently does nothing.
            if (!OperatingSystem.IsWindows()) {
                return;
            }
            try {
                _map = MemoryMappedFile.CreateOrOpen(mapName, Size);
                _view = _map.CreateViewAccessor(0, Size);
            } catch (Exception ex) when (ex is IOException or UnauthorizedAccessException) {
                // If the mapping cannot be created or viewed, the writer becomes a no-op instead
                // of throwing; _view was never assigned, so it stays null.
                _map?.Dispose();
                _map = null;
            }
        }

        public void Publish(int choice) {
            // The choice is normalized before storing and written before the marker, so the marker
            // never precedes a stored value.
            _view?.Write(0, Normalize(choice));
            _view?.Write(4, Ready);
        }

        public void Dispose() {
            _view?.Dispose();
            _map?.Dispose();
        }
    }

    public sealed class Reader : IDisposable {
        readonly string _mapName;
        MemoryMappedFile? _map;
        MemoryMappedViewAccessor? _view;
        long _nextAttempt;

        public Reader(string mapName = MapName) {
            _mapName = mapName;
        }

        public int Current {
            get {
                // Opens the mapping on first use; TryOpen throttles retries, so a missing mapping
                // costs little per read.
                if (_view is null && !TryOpen()) {
                    return Automatic;
                }
                // A freshly created mapping is zero-filled, so until a writer publishes, offset 4
                // holds 0 and Automatic is returned.
                if (_view!.ReadInt32(4) != Ready) {
                    return Automatic;
                }
                // Normalized again on read, so a stored 50 reads as 100 and a stored 999 as 300.
                return Normalize(_view.ReadInt32(0));
            }
        }

        bool TryOpen() {
            long tick = Environment.TickCount64;
            // Calls arriving before _nextAttempt fail fast without touching the OS.
            if (tick < _nextAttempt || !OperatingSystem.IsWindows()) {
                return false;
            }
            // Set before trying, so a failure at tick 5000 blocks further attempts until tick
            // 6000.
            _nextAttempt = tick + 1000;
            try {
                // OpenExisting never creates the mapping; if no writer has made it yet, the
                // resulting IOException is caught below.
                _map = MemoryMappedFile.OpenExisting(_mapName, MemoryMappedFileRights.Read);
                _view = _map.CreateViewAccessor(0, Size, MemoryMappedFileAccess.Read);
                return true;
            } catch (Exception ex) when (ex is IOException or UnauthorizedAccessException) {
                // A partial open is undone, leaving both fields null so the next permitted read
                // tries again.
                _map?.Dispose();
                _map = null;
                return false;
            }
        }

        public void Dispose() {
            _view?.Dispose();
            _map?.Dispose();
        }
    }
}
