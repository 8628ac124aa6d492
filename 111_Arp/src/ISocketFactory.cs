/*
 * Declares one method that turns a SocketBuilder into an ISocket.
 */
using Miletra.Networking;
using Miletra.Networking.Abstractions;

internal interface ISocketFactory
{
    ISocket CreateSocket(SocketBuilder builder);
}
