/*
 * Declares a synchronous failure record with optional exception and string key/value details.
 */
namespace LegendLauncher.Core.Contracts;

public interface IDiagnosticLog {
    void WriteFailure(
        string operation,
        string summary,
        Exception? exception = null,
        IReadOnlyList<KeyValuePair<string, string>>? details = null);
}
