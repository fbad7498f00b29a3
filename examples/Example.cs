/*
 * Runnable script that prints the zoom scale for each choice on a 2560 x 1440 screen at 125%,
 * desaturates three pixels to half saturation, sends a value through the zoom and saturation
 * channels, and compares a catalog's source before and after AsCached.
 */
#:project ../src/LegendLauncher.Core/LegendLauncher.Core.csproj

using LegendLauncher.Core.GameColor;
using LegendLauncher.Core.GameDisplay;
using LegendLauncher.Core.Models;

foreach (int choice in GameZoom.Choices) {
    Console.WriteLine($"zoom {choice,3}: scale {GameZoom.ComputeScale(choice, 2560, 1440, 1.25):0.###} on 2560 x 1440 at 125%");
}

uint[] pixels = [0xFFFF0000, 0xFF00FF00, 0xFF0000FF];
GameColorMath.Desaturate(pixels, 50);
Console.WriteLine("50% saturation: " + string.Join(" ", pixels.Select(p => p.ToString("X8"))));

// A fresh GUID in each name keeps these maps apart from any other run, and the Local\ prefix keeps
// them inside the current Windows session.
string zoomMap = $@"Local\LegendLauncher.Example.{Guid.NewGuid():N}.Zoom";
string colorMap = $@"Local\LegendLauncher.Example.{Guid.NewGuid():N}.Color";
using (var writer = new GameZoom.Writer(zoomMap))
using (var reader = new GameZoom.Reader(zoomMap)) {
    writer.Publish(150);
    Console.WriteLine($"zoom published 150, reader sees {reader.Current}");
}
using (var writer = new GameColorChannel.Writer(colorMap))
using (var reader = new GameColorChannel.Reader(colorMap)) {
    writer.Publish(40);
    Console.WriteLine($"saturation published 40, reader sees {reader.Current}");
}

var catalog = new ServerCatalog("example", [], [], null, DateTimeOffset.UtcNow);
Console.WriteLine($"catalog source {catalog.Source}, after AsCached {catalog.AsCached().Source}");
