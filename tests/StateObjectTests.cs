/*
 * Checks, over a real loopback TCP connection, that an asynchronous receive callback holding a
 * StateObject appends the received bytes as ASCII to its sb and then sets a flag the test polls.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace ASTServer.Tests
{
    public class StateObjectTests
    {
        [Fact]
        public void ReceiveAppendsTextAndRaisesFlag()
        {
            // Port 0 lets the OS pick a free port, read back from LocalEndpoint when connecting.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new TcpClient();
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            var state = new StateObject { workSocket = listener.AcceptSocket(), buffer = new byte[64] };
            var wait = new WaitFlgObject();
            state.workSocket.BeginReceive(state.buffer, 0, 64, SocketFlags.None, ar =>
            {
                var s = (StateObject)ar.AsyncState;
                s.sb.Append(Encoding.ASCII.GetString(s.buffer, 0, s.workSocket.EndReceive(ar)));
                // Raised only after the append, which the sb check below relies on.
                wait.Flg = 1;
            }, state);
            client.Client.Send(Encoding.ASCII.GetBytes("hello"));
            // Gives up after 5000 ms, so a callback that never runs fails the test rather than
            // hanging it.
            Assert.True(SpinWait.SpinUntil(() => wait.Flg == 1, 5000));
            Assert.Equal("hello", state.sb.ToString());
            client.Close();
            listener.Stop();
        }
    }
}
