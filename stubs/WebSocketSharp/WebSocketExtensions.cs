// Stands in for the IsConnected member the game expects on WebSocketSharp.WebSocket.
namespace WebSocketSharp
{
    public static class WebSocketExtensions
    {
        extension(WebSocket a_socket)
        {
            public bool IsConnected => a_socket.ReadyState == WebSocketState.Open;
        }
    }
}
