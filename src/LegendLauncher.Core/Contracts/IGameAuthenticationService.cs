/*
 * Declares one cancellable async call mapping an authentication request to its result.
 */
namespace LegendLauncher.Core.Contracts;

using LegendLauncher.Core.Models;

public interface IGameAuthenticationService {
    Task<AuthenticationResult> AuthenticateAsync(
        AuthenticationRequest request,
        CancellationToken cancellationToken = default);
}
