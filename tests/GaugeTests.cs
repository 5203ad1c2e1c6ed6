/*
 * Drives the radio altimeter instrument end to end through a Gauge harness. Each test writes
 * values into shared memory maps for flight, misc, button, systems and environment data. It then
 * advances the form with Tick, or by calling its private handlers through Gauge.Call, and checks
 * element values, visibility, window geometry, ini text or UDP traffic. The simulator identifier
 * stored in MiscData picks which path the instrument takes, so most tests call set before ticking.
 * Static InstrumentSettings fields outlive a single test, so the tests that change them restore
 * them in finally blocks.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;
using Utility;
using Xunit;

public class GaugeTests
{
    /// <summary>
    /// Opaque identifiers stored in MiscData.Simulator. The tests show Pass producing PASS-&gt;
    /// replies, Cli producing CLI commands, and Spline driving the bugs from DHBugLow and
    /// DHBugHigh.
    /// </summary>
    const string SplineSimulator = "-923243204";
    const string PassSimulator = "-923244233";
    const string CliSimulator = "-923244286";

    /// <summary>
    /// The new value reaches the instrument only through write, so each call to set is followed by
    /// a Tick or a fresh process before anything is asserted.
    /// </summary>
    static void set(string simulator)
    {
        MemoryMap.MiscData.data.Simulator = simulator;
        MemoryMap.MiscData.write();
    }

    /// <summary>
    /// Joins both lights with a space, so "0 0" means both are dark and "1 1" means both are lit.
    /// </summary>
    static string lights(Gauge gauge)
    {
        return gauge.Value("SADAP1Light") + " " + gauge.Value("SADAP2Light");
    }

    /// <summary>
    /// Concatenates the four digit elements in display order, so 1234 ft reads "1234" and 57 ft
    /// reads "0057".
    /// </summary>
    static string digits(Gauge gauge)
    {
        return string.Concat(gauge.Value("Hundreds1"), gauge.Value("Tens1"), gauge.Value("Units1"), gauge.Value("Hundreds2"));
    }

    /// <summary>
    /// Stands in for a hardware key press. The instrument clears ButtonPressed after handling it,
    /// as asserted further down, which stops the same press from being sent again.
    /// </summary>
    static void press(string key)
    {
        MemoryMap.ButtonData.data.ButtonPressed = key;
        MemoryMap.ButtonData.write();
    }

    [Fact]
    public void StartsAloneAndRestoresPositionLockAndZoom()
    {
        // A harness built without ini text shows the defaults: data file path taken from the first
        // command line argument, a topmost borderless window and a 260 by 260 size.
        using (Gauge fresh = new Gauge())
        {
            Assert.Equal(IniFiles.GetInstrumentDataFilePath(fresh.Form.commandLineArgs[0]), ApplicationSettings.dataFilePath);
            Assert.True(fresh.Form.TopMost);
            Assert.Equal(FormBorderStyle.None, fresh.Form.FormBorderStyle);
            Assert.Equal(new Size(260, 260), fresh.Form.Size);
        }
        // The ini text restores all saved state. Zoom 1.5 scales 260 to 390, the location comes
        // from X and Y, and LockPosition checks the key18 menu item.
        using (Gauge gauge = new Gauge("[Screen Position]\nScreen Index=0\nX=40\nY=30\nLockPosition=True\n[Zoom Scale]\nZoom=1.5\n"))
        {
            Assert.Equal(new Point(40, 30), gauge.Form.Location);
            Assert.Equal(new Size(390, 390), gauge.Form.Size);
            Assert.True(gauge.Item("key18").Checked);
        }
    }

    [Fact]
    public void PanelLaunchAimsCommandsAtTheInterfacePortAndRepliesAtTheNext()
    {
        // Commands bind to an ephemeral loopback port. Replies bind to that port plus one, because
        // the launched instrument sends its replies one port above the interface port it is given.
        using (UdpClient commands = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        using (UdpClient replies = new UdpClient(new IPEndPoint(IPAddress.Loopback, ((IPEndPoint)commands.Client.LocalEndPoint).Port + 1)))
        {
            // Clears maps left by earlier tests, then stages the simulator and Key6 before the
            // separate process starts, so it handles them on its first pass and sends PASS->010.
            Gauge.ClearMaps();
            set(PassSimulator);
            press("Key6");
            string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RadioAltimeter.exe");
            // Arguments follow the order checked in UtilityTests: panel, number, address, port,
            // lock, bezel, lighting, night mode, read interval, then two trailing values.
            Process gauge = Process.Start(new ProcessStartInfo("mono", "\"" + program + "\" Panel 7 127.0.0.1 "
                + ((IPEndPoint)commands.Client.LocalEndPoint).Port + " False False 0 False 50 x y") { UseShellExecute = false });
            try
            {
                Assert.Equal("PASS->010", Gauge.Received(replies));
                set("");
                press("Key1");
                Assert.Equal("CMDUp", Gauge.Received(commands));
            }
            finally
            {
                // Kill runs in finally so a failed assertion cannot leave the instrument process
                // running.
                gauge.Kill();
            }
        }
    }

    [Fact]
    public void NeedleGlidesToTheRadioAltitudeAndTheDigitsFollow()
    {
        using (Gauge gauge = new Gauge())
        {
            MemoryMap.FlightData.data.RadioAltPilot = 1234;
            MemoryMap.FlightData.write();
            // The two handlers are invoked directly. After this single pass the needle sits at
            // 123.4, a tenth of the way to 1234; after gauge.Tick it has reached the target.
            Gauge.Call(gauge.Form, "serialCommTimerStuff", null, EventArgs.Empty);
            Gauge.Call(gauge.Form, "simulatorTimer_Tick", null, EventArgs.Empty);
            Assert.Equal(123.4, gauge.Value("Hundreds"), 6);
            gauge.Tick();
            Assert.Equal(1234, gauge.Value("Hundreds"), 6);
            Assert.Equal("1234", digits(gauge));

            // Altitudes below 1000 are zero padded on the drums: 57 gives "0057".
            MemoryMap.FlightData.data.RadioAltPilot = 57;
            MemoryMap.FlightData.write();
            gauge.Tick();
            Assert.Equal("0057", digits(gauge));

            // A negative altitude shows as "0000", so the digits never go below zero.
            MemoryMap.FlightData.data.RadioAltPilot = -5;
            MemoryMap.FlightData.write();
            gauge.Tick();
            Assert.Equal("0000", digits(gauge));
        }
    }

    [Fact]
    public void BugsFollowTheSplineTablesOrThePilotBug()
    {
        using (Gauge gauge = new Gauge())
        {
            set(SplineSimulator);
            // With the spline simulator, the bug fractions are mapped to feet: DHBugLow 0.2 gives
            // a pass altitude of 80, and DHBugHigh 0.74 puts ResetButton at 1500.
            MemoryMap.FlightData.data.DHBugLow = 0.2;
            MemoryMap.FlightData.data.DHBugHigh = 0.74;
            MemoryMap.FlightData.write();
            gauge.Tick();
            Assert.Equal(80, gauge.Value("PassAltSetting"));
            Assert.Equal(1500, gauge.Value("ResetButton"));

            set("");
            MemoryMap.FlightData.data.DHBugPilot = 200;
            MemoryMap.FlightData.write();
            gauge.Tick();
            Assert.Equal(200, gauge.Value("PassAltSetting"));
            // A pilot bug equal to the dark light's 0 still moves the pass altitude.
            MemoryMap.FlightData.data.DHBugPilot = 0;
            MemoryMap.FlightData.write();
            gauge.Tick();
            Assert.Equal(0, gauge.Value("PassAltSetting"));
        }
    }

    [Fact]
    public void WarningLightsFollowTheNeedleTheBugsAndTheBatteries()
    {
        using (Gauge gauge = new Gauge())
        {
            set(SplineSimulator);
            // The lights stay dark at 100 ft until Battery2PowerOn is set, and then both light.
            // Dropping the altitude to 0 turns them off again after two ticks.
            MemoryMap.FlightData.data.DHBugLow = 0.74;
            MemoryMap.FlightData.data.DHBugHigh = 0.1;
            MemoryMap.FlightData.data.RadioAltPilot = 100;
            MemoryMap.FlightData.write();
            gauge.Tick();
            Assert.Equal("0 0", lights(gauge));

            MemoryMap.AcfSystemsData.data.Battery2PowerOn = 1;
            MemoryMap.AcfSystemsData.write();
            gauge.Tick();
            Assert.Equal("1 1", lights(gauge));

            MemoryMap.FlightData.data.RadioAltPilot = 0;
            MemoryMap.FlightData.write();
            gauge.Tick();
            gauge.Tick();
            Assert.Equal("0 0", lights(gauge));

            set("");
            MemoryMap.FlightData.data.RadioAltPilot = 100;
            MemoryMap.FlightData.data.DHBugPilot = 50;
            MemoryMap.FlightData.write();
            gauge.Tick();
            gauge.Tick();
            Assert.Equal("0 0", lights(gauge));
        }
    }

    [Fact]
    public void SimulatorChangeReevaluatesTheBacklight()
    {
        using (Gauge gauge = new Gauge())
        {
            // ResetButton stays hidden while no simulator is set. Selecting the spline simulator
            // alone does not light the backlight while stepping is hidden.
            gauge.Tick();
            Assert.False(gauge.Element<Slider>("ResetButton").Visible);
            set(SplineSimulator);
            gauge.Tick();
            // The stepping is hidden, so the backlight stays off.
            Assert.False(gauge.Element<Scale>("IntegralLighting").Visible);

            // key2 turns stepping on. From then on the visibility of ResetButton and
            // IntegralLighting follows the simulator on each tick: hidden when it is cleared,
            // shown when the spline simulator returns.
            gauge.Item("key2").PerformClick();
            set("");
            gauge.Tick();
            Assert.False(gauge.Element<Slider>("ResetButton").Visible);
            set(SplineSimulator);
            gauge.Tick();
            Assert.True(gauge.Element<Slider>("ResetButton").Visible);
            Assert.True(gauge.Element<Scale>("IntegralLighting").Visible);
        }
    }

    [Fact]
    public void NightLightingShowsTheChosenGroupWhileDark()
    {
        try
        {
            using (Gauge gauge = new Gauge())
            {
                // Lighting identifiers are opaque. With night mode on and IsDark set, the chosen
                // group is shown and the other stays hidden. Changing the identifier swaps groups
                // on the next tick, and turning night mode off hides them.
                InstrumentSettings.instrumentLighting = "-923244175";
                InstrumentSettings.enableNightMode = true;
                MemoryMap.EnviroData.data.IsDark = 1;
                MemoryMap.EnviroData.write();
                gauge.Tick();
                Assert.True(gauge.Element<Group>("TopGroupLighting").Visible);
                Assert.False(gauge.Element<Group>("Arrows").Visible);

                InstrumentSettings.instrumentLighting = "-923244181";
                gauge.Tick();
                Assert.True(gauge.Element<Group>("Arrows").Visible);
                InstrumentSettings.enableNightMode = false;
                gauge.Tick();
                Assert.False(gauge.Element<Group>("Arrows").Visible);
            }
        }
        finally
        {
            // Resets the statics so later tests start with no lighting group and night mode off.
            InstrumentSettings.instrumentLighting = null;
            InstrumentSettings.enableNightMode = false;
        }
    }

    [Fact]
    public void HardwareButtonsSendTheirCommandOnce()
    {
        using (Gauge gauge = new Gauge())
        {
            // Key1 sends CMDUp and clears ButtonPressed, so the second tick sends nothing. This
            // proves each press is sent only once.
            press("Key1");
            gauge.Tick();
            Assert.Equal("CMDUp", Gauge.Received(gauge.Commands));
            Assert.Equal("", MemoryMap.ButtonData.data.ButtonPressed);
            gauge.Tick();
            Gauge.NothingReceived(gauge.Commands);

            set(PassSimulator);
            press("Key2");
            gauge.Tick();
            Assert.Equal("PASS->000", Gauge.Received(gauge.Replies));

            set(CliSimulator);
            press("Key6");
            gauge.Tick();
            Assert.Equal("CLIDown", Gauge.Received(gauge.Commands));
        }
    }

    [Fact]
    public void KnobTurnsSendCommandsAndCountWrapsAcrossTheEnds()
    {
        using (Gauge gauge = new Gauge())
        {
            set(SplineSimulator);
            // A Tick after set lets the knob handler see the new simulator. Each Value assignment
            // then sends one command at once, with no further Tick.
            gauge.Tick();
            Slider dh = gauge.Element<Slider>("MCPDHKnb");
            dh.Value = 200;
            Assert.Equal("CMDUp", Gauge.Received(gauge.Commands));
            // Direction does not follow the sign of the change across the ends: 200 to 0 and 0 to
            // 50 both send CMDDown, while 50 to 40 sends CMDUp.
            dh.Value = 0;
            Assert.Equal("CMDDown", Gauge.Received(gauge.Commands));
            dh.Value = 50;
            Assert.Equal("CMDDown", Gauge.Received(gauge.Commands));
            dh.Value = 40;
            Assert.Equal("CMDUp", Gauge.Received(gauge.Commands));
            // The lighting knob replies OK on the command socket instead of sending a step
            // command.
            gauge.Element<Slider>("VCLighting").Value = 200;
            Assert.Equal("OK", Gauge.Received(gauge.Commands));

            set(PassSimulator);
            gauge.Tick();
            dh.Value = 60;
            Assert.Equal("PASS->010", Gauge.Received(gauge.Replies));

            set(CliSimulator);
            gauge.Tick();
            dh.Value = 50;
            Assert.Equal("CLIUp", Gauge.Received(gauge.Commands));
        }
    }

    [Fact]
    public void PressingACursorOrKnobEnlargesItsJointUntilRelease()
    {
        using (Gauge gauge = new Gauge())
        {
            // A press over a bug enlarges its joint radius by 1.3, from 87.5 to 113.75. Release
            // restores 87.5. The same holds for CLIBug at its own point.
            gauge.Mouse("OnMouseDown", 130, 93);
            Assert.Equal(87.5 * 1.3, gauge.Element<Joint>("CMDBug").Radius, 6);
            gauge.Mouse("OnMouseUp", 130, 93);
            Assert.Equal(87.5, gauge.Element<Joint>("CMDBug").Radius, 6);

            gauge.Mouse("OnMouseDown", 60, 228);
            Assert.Equal(87.5 * 1.3, gauge.Element<Joint>("CLIBug").Radius, 6);
            gauge.Mouse("OnMouseUp", 60, 228);
            Assert.Equal(87.5, gauge.Element<Joint>("CLIBug").Radius, 6);
        }
    }

    [Fact]
    public void WheelAndKeypadZoomAndResetZoomReturnsToOne()
    {
        using (Gauge gauge = new Gauge())
        {
            // One wheel notch of 120 stores Zoom=1.0075 and resizes 260 to 262. The Add key takes
            // it to 264, and reset zoom returns it to 260.
            gauge.Mouse("OnMouseWheel", 100, 100, MouseButtons.None, 120);
            Assert.Equal(new Size(262, 262), gauge.Form.Size);
            Assert.Contains("Zoom=1.0075", gauge.Ini);
            Gauge.Call(gauge.Widget, "OnKeyDown", new KeyEventArgs(Keys.Add));
            Assert.Equal(new Size(264, 264), gauge.Form.Size);
            gauge.Item("resetZoomMenuItem").PerformClick();
            Assert.Equal(new Size(260, 260), gauge.Form.Size);
        }
    }

    [Fact]
    public void LockIsSavedAtOnceAndStopsWheelZoomAndResetZoom()
    {
        using (Gauge gauge = new Gauge())
        {
            // Locking writes LockPosition=True immediately. It also disables reset zoom and stops
            // wheel zoom, so the size stays at 260.
            gauge.Item("key18").PerformClick();
            Assert.Contains("LockPosition=True", gauge.Ini);
            Assert.False(gauge.Item("resetZoomMenuItem").Enabled);
            gauge.Mouse("OnMouseWheel", 100, 100, MouseButtons.None, 120);
            Assert.Equal(new Size(260, 260), gauge.Form.Size);
        }
    }

    [Fact]
    public void SteppingItemTogglesTheBezelAndUncheckedFallsBackToTheSetting()
    {
        using (Gauge gauge = new Gauge())
        {
            // The bezel starts hidden. The first click on key2 shows it and saves Stepping=True.
            // The second click hides it again and leaves no Stepping State Positions section in
            // the ini.
            Group bezel = gauge.Element<Group>("Bezel");
            Assert.False(bezel.Visible);
            Assert.Equal("Show 100 ft Stepping", gauge.Item("key2").Text);
            gauge.Item("key2").PerformClick();
            Assert.True(bezel.Visible);
            Assert.Contains("Stepping=True", gauge.Ini);
            gauge.Item("key2").PerformClick();
            Assert.False(bezel.Visible);
            Assert.DoesNotContain("Stepping State Positions", gauge.Ini);
        }
    }

    [Fact]
    public void LeftPressOnTheFaceDragsAndLosingFocusSavesThePosition()
    {
        using (Gauge gauge = new Gauge())
        {
            // A left press at a point on the face starts a drag. The new location is saved as X
            // and Y only when the form loses focus.
            gauge.Mouse("OnMouseDown", 2, 5);
            gauge.Form.Location = new Point(70, 80);
            Gauge.Call(gauge.Form, "OnDeactivate", EventArgs.Empty);
            Assert.Contains("X=70", gauge.Ini);
            Assert.Contains("Y=80", gauge.Ini);
        }
    }

    [Fact]
    public void QuitGaugeClosesTheGauge()
    {
        using (Gauge gauge = new Gauge())
        {
            // The quit item disposes the form, and disposing the harness afterwards still
            // succeeds.
            gauge.Item("quitMenuItem").PerformClick();
            Assert.True(gauge.Form.IsDisposed);
        }
    }

    [Fact]
    public void ReferenceElementsShowAHandAndDropTheContextMenu()
    {
        using (Gauge gauge = new Gauge())
        {
            // The menu is captured so the test can check that the same instance comes back.
            // Hovering over a reference element shows a hand cursor and removes the menu; moving
            // off it restores both.
            ContextMenuStrip menu = gauge.Widget.ContextMenuStrip;
            gauge.Mouse("OnMouseMove", 20, 220, MouseButtons.None);
            Assert.Equal(Cursors.Hand, gauge.Form.Cursor);
            Assert.Null(gauge.Widget.ContextMenuStrip);
            gauge.Mouse("OnMouseMove", 2, 5, MouseButtons.None);
            Assert.Equal(Cursors.Default, gauge.Form.Cursor);
            Assert.Same(menu, gauge.Widget.ContextMenuStrip);
        }
    }

    [Fact]
    public void UnlicensedTheWidgetHidesWhenTheLicenceTimerFires()
    {
        using (Gauge gauge = new Gauge())
        {
            // The instrument starts unlicensed. Invoking formMouseWheelHandler with empty
            // arguments then hides the widget.
            Assert.False(InstrumentSettings.instrumentLicensed);
            Gauge.Call(gauge.Form, "formMouseWheelHandler", null, EventArgs.Empty);
            Assert.False(gauge.Widget.Visible);
        }
    }
}
