/*
 * Authentication outcome holding an optional failure phase that may be null.
 */
namespace LegendLauncher.Core.Models;

public sealed record AuthenticationResult(AuthenticationFailurePhase? FailurePhase);
