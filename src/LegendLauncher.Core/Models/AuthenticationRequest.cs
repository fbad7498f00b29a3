/*
 * Record carrying only the authentication transport kind of a request.
 */
namespace LegendLauncher.Core.Models;

public sealed record AuthenticationRequest(AuthenticationTransportKind Transport);
