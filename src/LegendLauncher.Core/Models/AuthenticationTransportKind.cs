/*
 * Two choices of transport, managed HTTP or system curl, for authentication.
 */
namespace LegendLauncher.Core.Models;

public enum AuthenticationTransportKind {
    ManagedHttp,
    SystemCurl
}
