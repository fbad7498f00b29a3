using LegendLauncher.Core.Models;

namespace LegendLauncher.Core.Contracts;

/// <summary>Logs an account in to the game.</summary>
public interface IGameAuthenticationService
{
    /// <summary>
    /// Takes an AuthenticationRequest and returns its AuthenticationResult.
    /// </summary>
    Task<AuthenticationResult> AuthenticateAsync(AuthenticationRequest request, CancellationToken cancellationToken = default);
}
