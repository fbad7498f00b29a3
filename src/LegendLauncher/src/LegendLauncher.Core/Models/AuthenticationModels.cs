namespace LegendLauncher.Core.Models;

/// <summary>
/// The step of authentication that failed.
/// </summary>
public enum AuthenticationFailurePhase
{
    /// <summary>
    /// Passport and Launch name the two steps a failure is attributed to.
    /// </summary>
    Passport,
    Launch,
}

/// <summary>
/// The HTTP stack that performs an authentication exchange.
/// </summary>
public enum AuthenticationTransportKind
{
    ManagedHttp,
    SystemCurl,
}
