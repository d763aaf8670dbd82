// The transport service stand-in (stubs/transport-host) drives the agents through the internal
// members that only the real transport service would reach.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("TransportHost")]
