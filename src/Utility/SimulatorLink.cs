using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Utility
{
    /// <summary>
    /// Sends the gauge's commands to the simulator interface. The defaults serve the gauge
    /// started on its own; a panel launch line points them at the interface.
    /// </summary>
    public static class SimulatorLink
    {
        public static IPAddress senderIP = IPAddress.Loopback;
        public static int senderPort = 5000;
        public static IPEndPoint endPoint;

        /// <summary>
        /// Sends the text as one UDP datagram to endPoint.
        /// </summary>
        public static void senddata(string text)
        {
            send(text, endPoint);
        }

        internal static void send(string text, IPEndPoint target)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            using (UdpClient client = new UdpClient())
            {
                client.Send(bytes, bytes.Length, target);
            }
        }
    }
}
