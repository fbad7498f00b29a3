/*
 * Declares one asynchronous call that turns a registration request into a result, with optional
 * cancellation.
 */
using LegendLauncher.Core.Models;

namespace LegendLauncher.Core.Contracts;

/// <summary>Creates new game accounts.</summary>
public interface IAccountRegistrationService
{
    Task<AccountRegistrationResult> RegisterAsync(AccountRegistrationRequest request, CancellationToken cancellationToken = default);
}
