/*
 * Declares one cancellable async call mapping a registration request to its result.
 */
namespace LegendLauncher.Core.Contracts;

using LegendLauncher.Core.Models;

public interface IAccountRegistrationService {
    Task<AccountRegistrationResult> RegisterAsync(
        AccountRegistrationRequest request,
        CancellationToken cancellationToken = default);
}
