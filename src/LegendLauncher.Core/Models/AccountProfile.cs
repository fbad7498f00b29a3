/*
 * Immutable record that identifies an account profile by its Guid alone.
 */
namespace LegendLauncher.Core.Models;

public sealed record AccountProfile(Guid Id);
