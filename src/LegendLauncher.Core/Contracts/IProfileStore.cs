/*
 * Declares async listing, Guid lookup, saving and deleting of AccountProfile records; lookup
 * returns a nullable profile and listing a read-only list.
 */
namespace LegendLauncher.Core.Contracts;

using LegendLauncher.Core.Models;

public interface IProfileStore {
    Task<IReadOnlyList<AccountProfile>> GetAllAsync(CancellationToken cancellationToken = default);

    Task<AccountProfile?> GetAsync(Guid profileId, CancellationToken cancellationToken = default);

    Task SaveAsync(AccountProfile profile, CancellationToken cancellationToken = default);

    Task DeleteAsync(Guid profileId, CancellationToken cancellationToken = default);
}
