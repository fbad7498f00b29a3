/*
 * One asynchronous call launches the game for a platform, session and options, yielding a
 * GameSession.
 */
using LegendLauncher.Core.Models;

namespace LegendLauncher.Core.Contracts;

/// <summary>Starts the game client.</summary>
public interface IGameRuntime
{
    Task<GameSession> LaunchAsync(PlatformDefinition platform, LaunchSession session, GameRuntimeOptions options,
        CancellationToken cancellationToken = default);
}
