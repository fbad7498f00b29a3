/*
 * Two window modes; Opaque, as the first member, is the default value.
 */
namespace LegendLauncher.Core.Models;

public enum GameWindowMode {
    Opaque,

    Direct
}
