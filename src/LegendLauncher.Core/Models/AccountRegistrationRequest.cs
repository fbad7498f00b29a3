/*
 * Sealed record with no members, so all its instances compare equal.
 */
namespace LegendLauncher.Core.Models;

public sealed record AccountRegistrationRequest;
