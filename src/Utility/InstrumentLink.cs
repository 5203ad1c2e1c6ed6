using System.Net;

namespace Utility
{
    /// <summary>
    /// Sends the gauge's replies, such as the pass altitude, to the port after the interface port.
    /// </summary>
    public static class InstrumentLink
    {
        public static IPAddress returnSenderIP = IPAddress.Loopback;
        public static int returnSenderPort = 5001;
        public static IPEndPoint returnEndPoint;

        /// <summary>
        /// Sends the text as one UDP datagram to returnEndPoint.
        /// </summary>
        public static void senddata(string text)
        {
            SimulatorLink.send(text, returnEndPoint);
        }
    }
}
