/*
 * Shares a saturation value from 0 to 100 across processes through an eight-byte named
 * memory-mapped file. Writer creates or opens the mapping, then stores the clamped value at offset
 * 0 and a ready marker at offset 4. Reader opens the mapping lazily and read-only, retrying at
 * most once per second. It returns the clamped stored value only while the marker is present, and
 * Original otherwise, including on every non-Windows system.
 */
namespace LegendLauncher.Core.GameColor;

using System.IO;
using System.IO.MemoryMappedFiles;

// One writer (the launcher) and one reader (a game) share a fixed-size file
// mapping, exactly as the zoom channel does. A stale, missing, or malformed page
// reads as 100 (original), which keeps a launcher exception from dimming a game.
public static class GameColorChannel {
    /// <summary>
    /// Serves as both the upper clamp bound and the value Reader falls back to.
    /// </summary>
    public const int Original = 100;
    public const string MapName = @"Local\UrusLauncher.GameColor.v1";
    /// <summary>
    /// Two Int32 slots: the saturation at offset 0 and the ready marker at offset 4.
    /// </summary>
    const int Size = 8;
    /// <summary>
    /// Stored after the value; Reader treats any other number at offset 4 as "not published".
    /// </summary>
    const int Ready = 0x31435255; // URC1

    /// <summary>
    /// Keeps values in 0..100; for example, -5 becomes 0 and 150 becomes 100.
    /// </summary>
    public static int Clamp(int saturation) => Math.Clamp(saturation, 0, Original);

    public sealed class Writer : IDisposable {
        readonly MemoryMappedFile? _map;
        readonly MemoryMappedViewAccessor? _view;

        public Writer(string mapName = MapName) {
            // Off Windows no mapping exists, so Publish does nothing.
            if (!OperatingSystem.IsWindows()) {
                return;
            }
            try {
                _map = MemoryMappedFile.CreateOrOpen(mapName, Size);
                _view = _map.CreateViewAccessor(0, Size);
            } catch (Exception ex) when (ex is IOException or UnauthorizedAccessException) {
                // On failure the writer becomes a no-op; _view was never assigned and stays null.
                _map?.Dispose();
                _map = null;
            }
        }

        public void Publish(int saturation) {
            // The value is written before the marker, so the marker never appears ahead of a
            // stored value.
            _view?.Write(0, Clamp(saturation));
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
                // Opens on first use; TryOpen limits retries to one per second.
                if (_view is null && !TryOpen()) {
                    return Original;
                }
                // A new mapping is zero-filled, so before any publish this check returns Original.
                if (_view!.ReadInt32(4) != Ready) {
                    return Original;
                }
                // Clamped on read too, keeping any stored number within 0..100.
                return Clamp(_view.ReadInt32(0));
            }
        }

        bool TryOpen() {
            long tick = Environment.TickCount64;
            // Before _nextAttempt, the call fails fast without any OS call.
            if (tick < _nextAttempt || !OperatingSystem.IsWindows()) {
                return false;
            }
            // Set before trying, so a failure at tick 5000 blocks retries until tick 6000.
            _nextAttempt = tick + 1000;
            try {
                // Never creates the mapping; a missing one throws an IOException, which is caught
                // below.
                _map = MemoryMappedFile.OpenExisting(_mapName, MemoryMappedFileRights.Read);
                _view = _map.CreateViewAccessor(0, Size, MemoryMappedFileAccess.Read);
                return true;
            } catch (Exception ex) when (ex is IOException or UnauthorizedAccessException) {
                // Undoes a partial open, so the next permitted read starts clean.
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
