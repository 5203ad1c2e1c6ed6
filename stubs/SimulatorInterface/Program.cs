// Stand-in for the flight simulator's interface program, which on a real desk fills the gauge's
// shared memory maps and takes its commands. Typed lines such as "RadioAltPilot 150" set a field
// of a map; each datagram that arrives on the interface port or the reply port is printed.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Utility;

static class Program
{
    static void Main(string[] args)
    {
        listen(args.Length > 0 ? int.Parse(args[0]) : SimulatorLink.senderPort);
        listen(args.Length > 1 ? int.Parse(args[1]) : InstrumentLink.returnSenderPort);

        FieldInfo[] maps = typeof(MemoryMap).GetFields();
        foreach (FieldInfo map in maps)
        {
            call(map, "openOrCreate");
            call(map, "initialize");
        }
        Console.WriteLine("Type a field and its value, such as RadioAltPilot 150, Simulator -923243204 or ButtonPressed Key1.");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            foreach (FieldInfo map in maps)
            {
                object data = map.FieldType.GetField("data").GetValue(map.GetValue(null));
                FieldInfo field = data.GetType().GetField(words[0]);
                if (field == null)
                    continue;
                call(map, "read");
                field.SetValue(data, Convert.ChangeType(words.Length > 1 ? words[1] : "", field.FieldType, CultureInfo.InvariantCulture));
                call(map, "write");
                Console.WriteLine(map.Name + "." + field.Name + " = " + field.GetValue(data));
            }
        }
    }

    static void call(FieldInfo map, string method)
    {
        map.FieldType.GetMethod(method).Invoke(map.GetValue(null), null);
    }

    static void listen(int port)
    {
        UdpClient client = new UdpClient(port);
        Thread receiver = new Thread(() =>
        {
            IPEndPoint sender = null;
            while (true)
                Console.WriteLine("port " + port + ": " + Encoding.ASCII.GetString(client.Receive(ref sender)));
        });
        receiver.IsBackground = true;
        receiver.Start();
    }
}
