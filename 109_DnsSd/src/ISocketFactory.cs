/*
 * Turns a socket builder into a socket; Setup registers it only for Linux raw sockets.
 */
using Miletra.Networking;
using Miletra.Networking.Abstractions;

internal interface ISocketFactory
{
    ISocket CreateSocket(SocketBuilder builder);
}
