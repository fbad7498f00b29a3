/*
 * Declares asynchronous get, set and delete of a credential secret, each addressed by a string
 * key.
 */
using LegendLauncher.Core.Models;

namespace LegendLauncher.Core.Contracts;

/// <summary>Stores account credentials under a key.</summary>
public interface ICredentialVault
{
    Task<CredentialSecret> GetAsync(string credentialKey, CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the same key that GetAsync and DeleteAsync later use.
    /// </summary>
    Task SetAsync(string credentialKey, CredentialSecret credential, CancellationToken cancellationToken = default);

    Task DeleteAsync(string credentialKey, CancellationToken cancellationToken = default);
}
