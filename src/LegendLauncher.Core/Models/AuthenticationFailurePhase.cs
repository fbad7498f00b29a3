/*
 * Two values, Passport and Launch, naming an authentication failure phase.
 */
namespace LegendLauncher.Core.Models;

public enum AuthenticationFailurePhase {
    Passport,
    Launch
}
