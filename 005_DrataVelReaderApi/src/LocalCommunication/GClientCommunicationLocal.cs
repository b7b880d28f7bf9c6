/*
 * Declares an internal callback type that receives one accepted ClientSession.
 */
namespace LocalCommunication
{
    internal delegate void ClientAcceptedHandler(ClientSessions.ClientSession client);
}
