/*
 * Declares one method that records a failed operation's summary, with an optional exception and
 * key-value details.
 */
namespace LegendLauncher.Core.Contracts;

/// <summary>Records failures for later diagnosis.</summary>
public interface IDiagnosticLog
{
    void WriteFailure(string operation, string summary, Exception? exception = null,
        IReadOnlyList<KeyValuePair<string, string>>? details = null);
}
