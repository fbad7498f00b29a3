/*
 * Declares one cancellable async launch taking a platform, session and runtime options, returning
 * a GameSession.
 */
namespace LegendLauncher.Core.Contracts;

using LegendLauncher.Core.Models;

public interface IGameRuntime {
    Task<GameSession> LaunchAsync(
        PlatformDefinition platform,
        LaunchSession session,
        GameRuntimeOptions options,
        CancellationToken cancellationToken = default);
}
