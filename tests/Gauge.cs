/*
 * A test fixture that builds the radio altimeter form as Program would and aims its command and
 * reply datagrams at two loopback UDP clients, each on a port the system picks. It also gives the
 * form an ini file in a fresh temp folder and empties the shared memory maps. Tests drive the form
 * through its non-public members by reflection: Tick runs the timer handlers, Mouse raises widget
 * mouse events, and Item and Element reach menu items and gauge elements. The fixture writes
 * process-wide static settings, so test parallelization is switched off and two gauges never share
 * them at once.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Instrumentation.Windows.Forms;
using Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The gauge as Program starts it, with its ini file in a new folder, empty shared memory maps and
/// its commands and replies aimed at two local test ports.
/// </summary>
sealed class Gauge : IDisposable
{
    /// <summary>
    /// Binding to port 0 lets the system choose a free port; the constructor copies that port into
    /// SimulatorLink.senderPort before building the form.
    /// </summary>
    public readonly UdpClient Commands = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
    public readonly UdpClient Replies = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
    public readonly RadioAltimeterForm Form;
    public readonly IndicatorWidget Widget;

    public Gauge(string ini = "")
    {
        SimulatorLink.senderPort = ((IPEndPoint)Commands.Client.LocalEndPoint).Port;
        InstrumentLink.returnSenderPort = ((IPEndPoint)Replies.Client.LocalEndPoint).Port;
        Form = new RadioAltimeterForm();
        // A new GUID folder per gauge keeps each test's ini file apart; the default empty text
        // leaves an empty file.
        ApplicationSettings.iniPathInstrument = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Instrument.ini");
        Directory.CreateDirectory(Path.GetDirectoryName(ApplicationSettings.iniPathInstrument));
        File.WriteAllText(ApplicationSettings.iniPathInstrument, ini);
        Form.Show();
        Widget = (IndicatorWidget)Form.Controls[0];
        ClearMaps();
    }

    /// <summary>
    /// Opens every shared memory map of this process and empties it.
    /// </summary>
    public static void ClearMaps()
    {
        clear(MemoryMap.FlightData);
        clear(MemoryMap.EnviroData);
        clear(MemoryMap.AcfSystemsData);
        clear(MemoryMap.MiscData);
        clear(MemoryMap.ButtonData);
    }

    private static void clear<T>(MemoryMap.Map<T> map) where T : new()
    {
        map.openOrCreate();
        map.initialize();
        map.data = new T();
        map.write();
    }

    public T Element<T>(string name) where T : Element
    {
        return (T)Widget.Instrument.GetObject(name);
    }

    public double Value(string name)
    {
        return Element<Slider>(name).Value;
    }

    public ToolStripMenuItem Item(string name)
    {
        return (ToolStripMenuItem)((ContextMenuStrip)field("menuStrip")).Items[name];
    }

    public string Ini
    {
        get { return File.ReadAllText(ApplicationSettings.iniPathInstrument); }
    }

    /// <summary>
    /// One read of the shared memory, then the whole glide it starts.
    /// </summary>
    public void Tick()
    {
        // The handlers take (object, EventArgs); a null argument is looked up as object, so it
        // matches the sender parameter. With the default stepping of 10, the loop runs ten 50 ms
        // steps, which completes one glide.
        Call(Form, "serialCommTimerStuff", null, EventArgs.Empty);
        for (int i = 0; i < InstrumentSettings.defaultStepping; i++)
            Call(Form, "simulatorTimer_Tick", null, EventArgs.Empty);
    }

    /// <summary>
    /// Raises a mouse event on the widget, as a press, move, release or wheel turn at (x, y).
    /// </summary>
    public void Mouse(string handler, int x, int y, MouseButtons button = MouseButtons.Left, int delta = 0)
    {
        Call(Widget, handler, new MouseEventArgs(button, 1, x, y, delta));
    }

    /// <summary>
    /// Walks from the runtime type up through its base types, so private handlers declared on a
    /// base class are found too. If no type has the method, the walk ends in a
    /// NullReferenceException once BaseType gives null.
    /// </summary>
    public static object Call(object target, string method, params object[] arguments)
    {
        for (Type type = target.GetType(); ; type = type.BaseType)
        {
            MethodInfo found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null,
                Array.ConvertAll(arguments, argument => argument == null ? typeof(object) : argument.GetType()), null);
            if (found != null)
                return found.Invoke(target, arguments);
        }
    }

    private object field(string name)
    {
        return typeof(RadioAltimeterForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
    }

    public static string Received(UdpClient client)
    {
        // Polls up to 200 times at 100 ms, about 20 seconds, for a datagram. If none has arrived,
        // Receive throws after its 1 second timeout.
        for (int wait = 0; wait < 200 && client.Available == 0; wait++)
            Thread.Sleep(100);
        client.Client.ReceiveTimeout = 1000;
        IPEndPoint sender = null;
        return Encoding.ASCII.GetString(client.Receive(ref sender));
    }

    public static void NothingReceived(UdpClient client)
    {
        // Only datagrams that arrive within these 200 ms fail the assertion.
        Thread.Sleep(200);
        Assert.Equal(0, client.Available);
    }

    public void Dispose()
    {
        // The temp folder and its ini file stay on disk.
        Form.Dispose();
        Commands.Close();
        Replies.Close();
    }
}
