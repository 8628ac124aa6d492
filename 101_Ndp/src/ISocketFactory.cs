/*
 * Turns a SocketBuilder into an ISocket; Setup registers RawSocketFactory for it on Linux.
 */
using Miletra.Networking;
using Miletra.Networking.Abstractions;

internal interface ISocketFactory
{
    ISocket CreateSocket(SocketBuilder socketBuilder);
}
