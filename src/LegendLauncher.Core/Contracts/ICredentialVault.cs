/*
 * Declares async get, set and delete of a CredentialSecret keyed by string; the get result is
 * nullable and every call accepts a cancellation token.
 */
namespace LegendLauncher.Core.Contracts;

using LegendLauncher.Core.Models;

public interface ICredentialVault {
    Task<CredentialSecret?> GetAsync(string credentialKey, CancellationToken cancellationToken = default);

    Task SetAsync(
        string credentialKey,
        CredentialSecret credential,
        CancellationToken cancellationToken = default);

    Task DeleteAsync(string credentialKey, CancellationToken cancellationToken = default);
}
