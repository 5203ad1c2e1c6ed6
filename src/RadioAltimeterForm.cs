/*
 * Shows a frameless, always-on-top radio altimeter gauge and keeps it in step with simulator data
 * read from shared memory maps. The constructor sets the ini paths and link endpoints. The form's
 * Load handler binds the named instrument elements, restores position and zoom, opens the memory
 * maps, and only then starts both timers. Each serialCommTimer tick reads the maps, sets a glide
 * that simulatorTimer plays onto the needle and digit wheels, moves the bugs, sets two lights and
 * turns button presses into commands. Knob turns go out through SimulatorLink or InstrumentLink
 * depending on the reported simulator string, and screen position, zoom, lock and stepping state
 * persist in the instrument ini file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PerpetuumSoft.Instrumentation.Model;
using PerpetuumSoft.Instrumentation.Windows.Forms;
using Utility;

public sealed class RadioAltimeterForm : Form
{
    // Variable Declarations
    //***************************************************************************************
    #region Variable Declarations
    public string[] commandLineArgs = Environment.GetCommandLineArgs();
    /// <summary>
    /// While true, serialCommTimerStuff leaves the bug sliders unchanged. indicatorWidget1_MouseUp
    /// clears it on every mouse release.
    /// </summary>
    private bool dragFlag = false;
    /// <summary>
    /// When true, mouse drags and mouse-wheel zoom are refused. It is restored from the ini file
    /// and forced on by InstrumentSettings.lockInstrument, and it mirrors the Lock Position menu
    /// item.
    /// </summary>
    private bool lockPosition = false;
    /// <summary>
    /// At 1.0 the form and widget are 260 by 260 pixels. setZoomScaleSize multiplies both sides by
    /// this value.
    /// </summary>
    private double zoomScale = 1;
    /// <summary>
    /// Holds the current simulator string. serialCommTimerStuff replaces it whenever MiscData
    /// reports a different one, and most branches below compare it against StringLookup values.
    /// </summary>
    private string simulator = StringLookup.Get(-923243204);
    /// <summary>
    /// Feet added to slew_slider on each simulatorTimer tick while increment_count is above zero.
    /// </summary>
    private double RadioAltPilotIncrement;
    /// <summary>
    /// Remaining glide steps. It counts down to zero in simulatorTimer_Tick and is reset on every
    /// serialCommTimer tick.
    /// </summary>
    private int increment_count;
    /// <summary>
    /// Number of steps a new altitude is spread over. It is copied into increment_count on each
    /// change.
    /// </summary>
    private int steppingIncrementCount = InstrumentSettings.defaultStepping;

    //Instrument elements
    private Slider slew_slider;
    /// <summary>
    /// The digit sliders below are set only through setLEDValue, and each one receives a single
    /// digit value from 0 to 9.
    /// </summary>
    private Slider units_slider;
    private Slider thousandsDigit_slider;
    private Slider hundredsDigit_slider;
    private Slider tensDigit_slider;
    private Slider unitsDigit_slider;
    /// <summary>
    /// Set once in the Load handler. This slider holds the bug value that the first light and the
    /// PASS messages use, clamped to 0 through 1500 when the buttons or knob move it.
    /// </summary>
    private static Slider pass_alt_slider;
    /// <summary>
    /// Holds the second bug value that the second light compares against. It is hidden together
    /// with the integral lighting by setBackLightOn.
    /// </summary>
    private static Slider pilotBug_slider;
    /// <summary>
    /// The two light sliders take only 0 or 1, written on each communications tick.
    /// </summary>
    private Slider sadapt1_slider;
    private Slider sadapt2_slider;
    /// <summary>
    /// Its Visible flag is the stepping display state that setDHStates restores, and that
    /// setBackLightOn also uses to decide whether the CLI bug shows.
    /// </summary>
    private Group steppingGroup;
    private Group showinggroup;
    private Group topLightingGroup;
    /// <summary>
    /// The two joint radii rest at 87.5. A mouse press on a related knob enlarges one of them by a
    /// factor of 1.3, and the mouse release shrinks it back.
    /// </summary>
    private Joint cmd_bug_joint;
    private Joint pihda_cli_bug_joint;
    /// <summary>
    /// Knob slider whose value changes are read as up or down turns by dh_slider_ValueChanged.
    /// </summary>
    private Slider dh_slider;
    private Slider pihda_cli_bug_slider;

    //Variable arrays used in the Spline functions to calculate an appropriate gauge response
    double[] springCoordValue = new double[] { -0.02, -0.01, -0.0001, 0.0, 0.02, 0.05, 0.08, 0.1, 0.12, 0.15, 0.17, 0.2, 0.22, 0.25, 0.27, 0.29, 0.32, 0.35, 0.37, 0.39, 0.42, 0.44, 0.47, 0.48, 0.49, 0.51, 0.53, 0.55, 0.57, 0.59, 0.61, 0.63, 0.65, 0.74 };
    /// <summary>
    /// Paired by index with springCoordValue, so 0.2 on that scale lines up with 80 here. Both
    /// arrays hold 34 entries, starting with three entries below zero.
    /// </summary>
    double[] simulatedCMD1CoordValue = new double[] { -0.01, -0.05, -0.001, 0.0, 10.0, 20.0, 30.0, 40.0, 50.0, 60.0, 70.0, 80.0, 90.0, 100.0, 110.0, 120.0, 130.0, 140.0, 150.0, 160.0, 170.0, 180.0, 190.0, 195.0, 200.0, 300.0, 400.0, 500.0, 600.0, 700.0, 800.0, 900.0, 1000.0, 1500.0 };
    /// <summary>
    /// lowCoordValue is springCoordValue without its first three entries, so both arrays in this
    /// pair have 31 entries starting at 0.0.
    /// </summary>
    double[] lowCoordValue = new double[] { 0.0, 0.02, 0.05, 0.08, 0.1, 0.12, 0.15, 0.17, 0.2, 0.22, 0.25, 0.27, 0.29, 0.32, 0.35, 0.37, 0.39, 0.42, 0.44, 0.47, 0.48, 0.49, 0.51, 0.53, 0.55, 0.57, 0.59, 0.61, 0.63, 0.65, 0.74 };
    /// <summary>
    /// Paired by index with lowCoordValue: for example, 0.0 lines up with 0.0 and 0.74 with 1500.0.
    /// </summary>
    double[] simulatedCMD2CoordValue = new double[] { 0.0, 10.0, 20.0, 30.0, 40.0, 50.0, 60.0, 70.0, 80.0, 90.0, 100.0, 110.0, 120.0, 130.0, 140.0, 150.0, 160.0, 170.0, 180.0, 190.0, 195.0, 200.0, 300.0, 400.0, 500.0, 600.0, 700.0, 800.0, 900.0, 1000.0, 1500.0 };

    //Coordinate array used to call Spline functions
    double[] coefficients;
    /// <summary>
    /// Both coefficient arrays stay null until the first tick that needs them, when
    /// initializeSpline builds them.
    /// </summary>
    double[] lowCoefficients;

    //Timer elements and variables
    IContainer components;
    /// <summary>
    /// Fires every 50 ms to advance the needle glide.
    /// </summary>
    System.Windows.Forms.Timer simulatorTimer;
    PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget indicatorWidget1;
    /// <summary>
    /// Its interval is set from InstrumentSettings.valueReadInterval in the Load handler, after
    /// every element it touches has been bound.
    /// </summary>
    System.Windows.Forms.Timer serialCommTimer;
    /// <summary>
    /// Copied from the scale maxima in initialize. The knob handlers use these values to detect a
    /// wrap between 0 and the maximum.
    /// </summary>
    double cmdMaximum;
    double cliMaximum;
    /// <summary>
    /// Last knob values seen by the two ValueChanged handlers. They start at 0.0, so the first
    /// change is judged against zero.
    /// </summary>
    private double cmdPrevValue = 0.0;
    private double cliPrevValue = 0.0;

    //Context Menu elements
    private ContextMenuStrip menuStrip;
    /// <summary>
    /// Check state toggles on click, and alwaysLockPositionMenuItem_Click copies it into
    /// lockPosition and the ini file.
    /// </summary>
    private ToolStripMenuItem alwaysLockPositionMenuItem;
    /// <summary>
    /// Its text names the action a click will take, and its Checked flag marks whether a stored
    /// stepping state was read, as setDHStates sets them.
    /// </summary>
    private ToolStripMenuItem bezelMenuItem;
    private ToolStripSeparator toolStripSeparator;
    private ToolStripMenuItem resetZoomMenuItem;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem quitMenuItem;
    #endregion Variable Declarations

    /// <summary>
    /// Win32 SendMessage, used with ReleaseCapture so that a left-button drag moves the borderless
    /// form.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern int SendMessage(
        System.IntPtr hWnd,  // handle to destination window 
        int Msg,               // message 
        int wParam,            // first message parameter 
        int lParam             // second message parameter 
        );

    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();


    //Instrument Constructor
    public RadioAltimeterForm()
    {
        #region Required designer variable.
        // Must run first, because every control and menu item used below is created here.
        InitializeComponent();
        #endregion

        // Initialize File Path to read various instrument ini files
        ApplicationSettings.dataFilePath = IniFiles.GetInstrumentDataFilePath(commandLineArgs[0]);

        //If command line options are entered use them
        //******************************************************
        #region Command Line Arguments
        if (commandLineArgs.Length >= 12)
        {
            // Reads panel, instrument number, interface address and ports from the arguments into
            // InstrumentSettings. For example, panel P and instrument 3 give an ini path of
            // dataFilePath\P\3\Instrument.ini.
            StartUp.parseCommandLine(commandLineArgs);
            ApplicationSettings.iniPathInstrument = ApplicationSettings.dataFilePath + "\\" + InstrumentSettings.panelName + "\\" + InstrumentSettings.instrumentNumber + "\\Instrument.ini";

            // Quit and its separator are hidden when the gauge is started with full arguments.
            quitMenuItem.Visible = false;
            toolStripSeparator2.Visible = false;

            SimulatorLink.senderIP = IPAddress.Parse(InstrumentSettings.interfaceIPAddress.Trim());
            SimulatorLink.senderPort = InstrumentSettings.interfacePortNumber;
            SimulatorLink.endPoint = new IPEndPoint(SimulatorLink.senderIP, SimulatorLink.senderPort);
            InstrumentLink.returnSenderIP = IPAddress.Parse(InstrumentSettings.interfaceIPAddress.Trim());
            // Return traffic uses the next port up, so an interface port of 5000 gives a return
            // port of 5001.
            InstrumentLink.returnSenderPort = InstrumentSettings.interfacePortNumber + 1;
            InstrumentLink.returnEndPoint = new IPEndPoint(InstrumentLink.returnSenderIP, InstrumentLink.returnSenderPort);

            if (InstrumentSettings.lockInstrument)
            {
                // A locked instrument gets no legacy context menu. The ContextMenuStrip is cleared
                // separately in the Load handler and in the MouseMove handler.
                this.indicatorWidget1.ContextMenu = null;
            }
        } //End If(commandLineArgs.Length >= 12)
        else
        {
            // Without full arguments, the ini file sits directly under the data path, and the
            // endpoints are built from whatever values the link classes already hold.
            ApplicationSettings.iniPathInstrument = ApplicationSettings.dataFilePath + "\\Instrument.ini";

            SimulatorLink.endPoint = new IPEndPoint(SimulatorLink.senderIP, SimulatorLink.senderPort);
            InstrumentLink.returnEndPoint = new IPEndPoint(InstrumentLink.returnSenderIP, InstrumentLink.returnSenderPort);
        } //End Else
        #endregion

        if (!InstrumentSettings.instrumentLicensed)
        {
            // The unlicensed timer is created once and fires after 600000 ms, ten minutes, when
            // its handler hides the widget.
            System.Windows.Forms.Timer simulatedTimer = new System.Windows.Forms.Timer();
            simulatedTimer.Tick += new System.EventHandler(formMouseWheelHandler);
            simulatedTimer.Interval = 600000;
            simulatedTimer.Enabled = true;
        }


        //Event Handlers
        this.indicatorWidget1.MouseWheel += new System.Windows.Forms.MouseEventHandler(indicatorWidget1_MouseWheel);

    } //End Instrument Constructor


    //Timer handler used to hide the widget when the instrument is not licensed
    //******************************************************
    #region Licence Timer Event Handler
    private void formMouseWheelHandler(object sender, EventArgs e)
    {
        // Hiding only the widget leaves the form and both timers running.
        this.indicatorWidget1.Visible = false;
    }
    #endregion Licence Timer Event Handler

    //Snippet used to update Zoom Scale and resize form and instrument widget - Called from the main form
    //******************************************************
    #region Zoom Scale Size Adjustment
    private void setZoomScaleSize(double zoom)
    {

        // Keeps the form square: zoom 1.5 gives 390 by 390, and the cast rounds 1.25 times 260,
        // which is 325, to 325.
        Size = new System.Drawing.Size((int)Math.Round(260.0 * zoom), (int)Math.Round(260.0 * zoom));
        this.indicatorWidget1.Size = Size;
        this.indicatorWidget1.ZoomScale = zoom;
    }//End Zoom Scale Size Adjustment
    #endregion Zoom Scale

    //Mouse Wheel event handler - Called from the main form
    //******************************************************
    #region Mouse Wheel Event Handler
    private void indicatorWidget1_MouseWheel(object sender, MouseEventArgs e)
    {
        // One wheel notch of 120 adds 120 / 1000 / 16, which is 0.0075, the same step as the
        // keypad keys. The new zoom is saved immediately.
        if (!lockPosition)
        {
            double delta = e.Delta / 1000.0 / 16.0;
            zoomScale += delta;
            setZoomScaleSize(zoomScale);
            setFormPositionAndZoomScale();
        }
    }//End Mouse Wheel Event Handler
    #endregion Mouse Wheel Event Handler

    //KeyDown event handler - Called from the main form
    //******************************************************
    #region KeyDown Event Handler
    private void indicatorWidget1_KeyDown(object sender, KeyEventArgs e)
    {
        // Keys other than keypad plus and minus add zero, yet still resize and save. Unlike the
        // wheel, this path ignores lockPosition.
        double zoomValue = 0.0;
        if (e.KeyCode == Keys.Add)
            zoomValue = 0.0075;
        else if (e.KeyCode == Keys.Subtract)
            zoomValue = -0.0075;
        zoomScale += zoomValue;
        setZoomScaleSize(zoomScale);
        setFormPositionAndZoomScale();
    }//End KeyDown Event Handler
    #endregion Zoom Scale


    //Snippet used to update form location and zoom scale - Called from the main form
    //******************************************************
    #region  Update Form Location and Zoom Scale Upon Exit
    private void setFormPositionAndZoomScale()
    {
        //determine the screen
        Screen modScreen = Screen.FromControl(this);
        // The index lets setZoomScaleSizeAndFormPosition choose the same monitor again.
        int screenIndex = Array.IndexOf(Screen.AllScreens, modScreen);

        //get the coordinates of the screen from its bounds
        int x = modScreen.Bounds.X;
        int y = modScreen.Bounds.Y;

        //get relative coordinates
        int formX = Location.X - x;
        // The position is stored relative to its screen: with a screen at X 1920 and the form at
        // 2000, the saved X is 80.
        int formY = Location.Y - y;

        IniFiles.WriteInstrumentIni("Screen Position", "Screen Index", screenIndex.ToString());
        IniFiles.WriteInstrumentIni("Screen Position", "X", formX.ToString());
        IniFiles.WriteInstrumentIni("Screen Position", "Y", formY.ToString());

        // Saved on every call, so the lock state, position and zoom are written together each time
        // the form deactivates, zooms or is scrolled.
        IniFiles.WriteInstrumentIni("Screen Position", "LockPosition", alwaysLockPositionMenuItem.Checked.ToString());
        IniFiles.WriteInstrumentIni("Zoom Scale", "Zoom", zoomScale.ToString());
    }//End Update Form Location and Zoom Scale
    #endregion Update Form Location and Zoom Scale


    //Snippet used to zoom scale and form location - Called from the main form
    //******************************************************
    #region Zoom Scale and Form Position
    private void setZoomScaleSizeAndFormPosition()
    {
        // Nothing is restored unless an X position was saved, but the zoom, still 1 by default, is
        // applied at the end in every case.
        if (IniFiles.ReadInstrumentIni("Screen Position", "X") != null)
        {
            int selectedScreen = 0;

            if (IniFiles.ReadInstrumentIni("Screen Position", "Screen Index") != null)
                selectedScreen = int.Parse(IniFiles.ReadInstrumentIni("Screen Position", "Screen Index"));

            //check if the screen exists
            if (selectedScreen > Screen.AllScreens.Count() - 1) selectedScreen = 0;

            // A saved index beyond the current monitor count falls back to screen 0, and the
            // stored offsets are then added to that screen's origin.
            Screen theScreen = Screen.AllScreens[selectedScreen];

            int screenLeft = theScreen.Bounds.X;
            int screenTop = theScreen.Bounds.Y;

            int x = int.Parse(IniFiles.ReadInstrumentIni("Screen Position", "X")) + screenLeft;
            int y = int.Parse(IniFiles.ReadInstrumentIni("Screen Position", "Y")) + screenTop;


            Location = new System.Drawing.Point(x, y);

            // A saved false still becomes true when InstrumentSettings.lockInstrument is set.
            if (IniFiles.ReadInstrumentIni("Screen Position", "LockPosition") != null)
                lockPosition = Convert.ToBoolean(IniFiles.ReadInstrumentIni("Screen Position", "LockPosition")) || InstrumentSettings.lockInstrument;
            else
                lockPosition = false;


            // Setting Checked raises CheckedChanged, which disables Reset Zoom when locked.
            alwaysLockPositionMenuItem.Checked = lockPosition;

            if (IniFiles.ReadInstrumentIni("Zoom Scale", "Zoom") != null)
                zoomScale = Double.Parse(IniFiles.ReadInstrumentIni("Zoom Scale", "Zoom"));
        }
        setZoomScaleSize(zoomScale);

    }//End Zoom Scale and Form Position
    #endregion Zoom Scale and Form Position

    //Snippet used to extract element from model - Called during Widget Load Event
    //******************************************************
    #region Element Extraction
    private void initialize()
    {

        // Get the Maximum value from the Minimum/Maximum Initialization
        Scale cmdScale = this.indicatorWidget1.Instrument.GetObject("Stepping") as Scale;
        // The two scales always receive the same maximum: the ini value if one is present,
        // otherwise 200.
        Scale cliScale = this.indicatorWidget1.Instrument.GetObject("Center Caption") as Scale;
        if (IniFiles.ReadInstrumentIni("Minimum Maximum Limits", "Maximum") != null)
        {
            cmdScale.Maximum = Double.Parse(IniFiles.ReadInstrumentIni("Minimum Maximum Limits", "Maximum"));
            cliScale.Maximum = Double.Parse(IniFiles.ReadInstrumentIni("Minimum Maximum Limits", "Maximum"));
        }
        else
        {
            cmdScale.Maximum = 200.0;
            cliScale.Maximum = 200.0;
        }

        // Cached for the wrap checks in dh_slider_ValueChanged and pihda_cli_ValueChanged. An ini
        // maximum of 300 makes a jump between 0 and 300 count as a wrap.
        cmdMaximum = cmdScale.Maximum;
        cliMaximum = cliScale.Maximum;
    }
    #endregion Element Extraction

    //The following events are called from the widget - Used to initialize widget
    //******************************************************
    #region Widget Events
    private void indicatorWidget1_Load(object sender, EventArgs e)
    {
        #region Slider Positions and Elements

        // Each element is looked up by the name it has in the instrument model, and the lookup
        // result is cast, so a missing or differently typed element leaves the field null.
        this.slew_slider = this.indicatorWidget1.Instrument.GetObject("Hundreds") as Slider;
        this.units_slider = this.indicatorWidget1.Instrument.GetObject("Tens") as Slider;
        this.thousandsDigit_slider = this.indicatorWidget1.Instrument.GetObject("Hundreds1") as Slider;
        this.hundredsDigit_slider = this.indicatorWidget1.Instrument.GetObject("Tens1") as Slider;
        this.tensDigit_slider = this.indicatorWidget1.Instrument.GetObject("Units1") as Slider;
        this.unitsDigit_slider = this.indicatorWidget1.Instrument.GetObject("Hundreds2") as Slider;
        pass_alt_slider = this.indicatorWidget1.Instrument.GetObject("PassAltSetting") as Slider;
        sadapt1_slider = this.indicatorWidget1.Instrument.GetObject("SADAP1Light") as Slider;
        pilotBug_slider = this.indicatorWidget1.Instrument.GetObject("ResetButton") as Slider;
        sadapt2_slider = this.indicatorWidget1.Instrument.GetObject("SADAP2Light") as Slider;
        steppingGroup = this.indicatorWidget1.Instrument.GetObject("Bezel") as Group;
        showinggroup = this.indicatorWidget1.Instrument.GetObject("Arrows") as Group;
        topLightingGroup = this.indicatorWidget1.Instrument.GetObject("TopGroupLighting") as Group;
        // Both lighting groups start hidden, and serialCommTimerStuff shows them only in the dark
        // with night mode on.
        showinggroup.Visible = false;
        topLightingGroup.Visible = false;
        cmd_bug_joint = this.indicatorWidget1.Instrument.GetObject("CMDBug") as Joint;
        pihda_cli_bug_joint = this.indicatorWidget1.Instrument.GetObject("CLIBug") as Joint;
        dh_slider = this.indicatorWidget1.Instrument.GetObject("MCPDHKnb") as Slider;
        pihda_cli_bug_slider = this.indicatorWidget1.Instrument.GetObject("VCLighting") as Slider;
        // The handlers are attached before the state setup below, so any value change made from
        // here on reaches them.
        dh_slider.ValueChanged += new PerpetuumSoft.Framework.Model.PropertyEventHandler(dh_slider_ValueChanged);
        pihda_cli_bug_slider.ValueChanged += new PerpetuumSoft.Framework.Model.PropertyEventHandler(pihda_cli_ValueChanged);
        // The order matters: setDHStates needs the elements bound above, initialize sets the
        // maxima the knob handlers compare against, and setCommunications opens the maps that the
        // timers read.
        setDHStates();
        initialize();
        setZoomScaleSizeAndFormPosition();
        setCommunications();

        #endregion
        if (InstrumentSettings.lockInstrument)
        {
            // A locked instrument loses its context menu, although the MouseMove handler also
            // keeps it null in that case.
            this.indicatorWidget1.ContextMenuStrip = null;
        }
        // Both timers start last, because their handlers use every bound element and the opened
        // maps.
        simulatorTimer.Enabled = true;
        //Change this interval if you want to vary the rate at which data is read from the hardware
        serialCommTimer.Interval = InstrumentSettings.valueReadInterval;
        serialCommTimer.Enabled = true;
    }//End indicatorWidget1_Load

    /// <summary>
    /// Restores the stepping display from the ini file, or from InstrumentSettings.showBezel when
    /// nothing is stored, then refreshes the backlight and recalculates the instrument.
    /// </summary>
    private void setDHStates()
    {
        if (IniFiles.ReadInstrumentIni("Stepping State Positions", "Stepping") != null)
        {
            steppingGroup.Visible = System.Convert.ToBoolean(IniFiles.ReadInstrumentIni("Stepping State Positions", "Stepping"));
            if (!steppingGroup.Visible)
                bezelMenuItem.Text = "Show 100 ft Stepping";
            else
                bezelMenuItem.Text = "Hide 100 ft Stepping";
            // Checked true means a stored state was read. bezelMenuItem_Click uses this flag,
            // after CheckOnClick toggles it, to choose between writing a state and clearing the
            // section.
            bezelMenuItem.Checked = true;
        }
        else
        {
            steppingGroup.Visible = InstrumentSettings.showBezel;
            if (!steppingGroup.Visible)
                bezelMenuItem.Text = "Show 100 ft Stepping";
            else
                bezelMenuItem.Text = "Hide 100 ft Stepping";
            bezelMenuItem.Checked = false;
        }

        // The backlight parts show only while stepping is visible and the simulator equals this
        // lookup string. serialCommTimerStuff repeats this call whenever the simulator changes.
        setBackLightOn(steppingGroup.Visible && simulator == StringLookup.Get(-923243204));
        this.indicatorWidget1.Instrument.Recalculate();
    }

    private void setCommunications()
    {
        // Each map is opened or created, then initialized, before the communications timer reads
        // or writes it.
        MemoryMap.FlightData.openOrCreate();
        MemoryMap.FlightData.initialize();

        MemoryMap.EnviroData.openOrCreate();
        MemoryMap.EnviroData.initialize();

        MemoryMap.AcfSystemsData.openOrCreate();
        MemoryMap.AcfSystemsData.initialize();

        MemoryMap.MiscData.openOrCreate();
        MemoryMap.MiscData.initialize();

        MemoryMap.ButtonData.openOrCreate();
        MemoryMap.ButtonData.initialize();
    }
    #endregion Widget Events

    //The following events move the form when the user clicks and drags the mouse
    //******************************************************
    #region Widget Interaction Events
    private void indicatorWidget1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // Presses on the six knob or cursor elements adjust a bug joint. Any other left press
        // starts a window drag unless the position is locked, in which case it shows the no-entry
        // cursor.
        Element element = indicatorWidget1.GetElementAt(e.X, e.Y);
        if (string.Compare(element.Name, "Cursor_Left") != 0 && string.Compare(element.Name, "Cursor_PASS") != 0 && string.Compare(element.Name, "Cursor_Right") != 0 &&
            string.Compare(element.Name, "SADAT_CMD_KNOB") != 0 && string.Compare(element.Name, "SADAT_CLI_KNOB") != 0 && string.Compare(element.Name, "DH_KNOB") != 0)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (lockPosition)
                    Cursor.Current = Cursors.No;
                else
                {
                    Cursor.Current = Cursors.Hand;
                    ReleaseCapture();
                    // 0xA1 is WM_NCLBUTTONDOWN and 2 is HTCAPTION, so Windows moves the form as if
                    // its title bar were being dragged.
                    SendMessage(this.Handle, 0xA1, 2, 0);
                }
            }
        }
        else
        {
            if ((string.Compare(element.Name, "Cursor_Left") == 0) || (string.Compare(element.Name, "Cursor_PASS") == 0) || (string.Compare(element.Name, "Cursor_Right") == 0))
            {
                // Enlarges only from the rest radius of 87.5, to 113.75, so repeated presses do
                // not keep growing the joint.
                if (cmd_bug_joint.Radius == 87.5)
                    cmd_bug_joint.Radius = cmd_bug_joint.Radius * 1.3;
            }
            else if ((string.Compare(element.Name, "SADAT_CMD_KNOB") == 0) || (string.Compare(element.Name, "SADAT_CLI_KNOB") == 0) || (string.Compare(element.Name, "DH_KNOB") == 0))
            {
                if (pihda_cli_bug_joint.Radius == 87.5)
                    pihda_cli_bug_joint.Radius = pihda_cli_bug_joint.Radius * 1.3;
            }
        }
    }

    private void Form_Deactivate(object sender, EventArgs e)
    {
        setFormPositionAndZoomScale();
    }

    private String convertToString(double val)
    {
        return val.ToString();
    }

    private void indicatorWidget1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
        // Any radius other than the rest value is divided by 1.3, which turns 113.75 back into
        // 87.5.
        if (cmd_bug_joint.Radius != 87.5)
            cmd_bug_joint.Radius = cmd_bug_joint.Radius / 1.3;

        if (pihda_cli_bug_joint.Radius != 87.5)
            pihda_cli_bug_joint.Radius = pihda_cli_bug_joint.Radius / 1.3;

        this.Cursor = Cursors.Default;
        dragFlag = false;
    }

    /// <summary>
    /// Runs after CheckOnClick has flipped Checked, so the new state is both stored and applied.
    /// </summary>
    private void alwaysLockPositionMenuItem_Click(object sender, EventArgs e)
    {
        IniFiles.WriteInstrumentIni("Screen Position", "LockPosition", alwaysLockPositionMenuItem.Checked.ToString());
        lockPosition = alwaysLockPositionMenuItem.Checked;
    }

    private void simulatorTimer_Tick(object sender, EventArgs e)
    {
        // Each 50 ms tick moves the needle one step and refreshes the digit wheels until the count
        // reaches zero.
        if (increment_count > 0)
        {
            slew_slider.Value = slew_slider.Value + RadioAltPilotIncrement;
            increment_count -= 1;
            setLEDValue(slew_slider.Value);
        }
    }

    private void setLEDValue(double val)
    {
        // Splits the rounded value into four right-aligned digits. For example, 1234 gives 1,2,3,4
        // and 57 gives 0,0,5,7. A value below 0 reads 0,0,0,0, and a string of any other length
        // leaves every digit at 0.
        val = Math.Max(Math.Round(val), 0.0);
        string digits = val.ToString();
        string thousands = "0";
        string units = "0";
        string hundreds = "0";
        string tens = "0";

        // Only lengths from 1 to 4 are split. Because of the Math.Max above, the string never
        // holds a minus sign.
        if (digits.Length == 4)
        {
            thousands = digits.Substring(0, 1);
            hundreds = digits.Substring(1, 1);
            tens = digits.Substring(2, 1);
            units = digits.Substring(3, 1);
        }
        else if (digits.Length == 3)
        {
            hundreds = digits.Substring(0, 1);
            tens = digits.Substring(1, 1);
            units = digits.Substring(2, 1);
        }
        else if (digits.Length == 2)
        {
            tens = digits.Substring(0, 1);
            units = digits.Substring(1, 1);
        }
        else if (digits.Length == 1)
        {
            units = digits;
        }
        this.thousandsDigit_slider.Value = System.Convert.ToDouble(thousands);
        this.hundredsDigit_slider.Value = System.Convert.ToDouble(hundreds);
        this.tensDigit_slider.Value = System.Convert.ToDouble(tens);
        this.unitsDigit_slider.Value = System.Convert.ToDouble(units);
    }

    private void cmdIncUpDown(string s)
    {
        // The key names here and in the two methods below come from MemoryMap.ButtonData. Unlisted
        // keys send nothing.
        if (s == "Key1")
            SimulatorLink.senddata("CMDUp");
        else if (s == "Key5")
            SimulatorLink.senddata("CMDDown");
        else if (s == "Key18")
            SimulatorLink.senddata("OK");
        else if (s == "Key20")
            SimulatorLink.senddata("STEP");
    }

    private void cliIncUpDown(string s)
    {
        if (s == "Key2")
            SimulatorLink.senddata("CLIUp");
        else if (s == "Key6")
            SimulatorLink.senddata("CLIDown");
    }

    private void passIncIncreaseDecrease(string s)
    {
        // Key2 lowers by 10 and Key6 raises by 10, clamped to 0 through 1500. For example, 5 minus
        // 10 gives 0, and 1495 plus 10 gives 1500.
        if (s == "Key2")
        {
            if (pass_alt_slider.Value - 10.0 < 0.0)
                pass_alt_slider.Value = 0.0;
            else
                pass_alt_slider.Value = pass_alt_slider.Value - 10.0;
            // The "000" format pads to three digits, so 50 is sent as PASS->050, while 1200 stays
            // PASS->1200.
            InstrumentLink.senddata("PASS->" + pass_alt_slider.Value.ToString("000"));
        }
        else if (s == "Key6")
        {
            if (pass_alt_slider.Value + 10.0 > 1500.0)
                pass_alt_slider.Value = 1500.0;
            else
                pass_alt_slider.Value = pass_alt_slider.Value + 10.0;
            InstrumentLink.senddata("PASS->" + pass_alt_slider.Value.ToString("000"));

        }
    }



    void dh_slider_ValueChanged(object sender, EventArgs e)
    {

        // A value drop reads as "up" and a rise as "down". A jump from 0 straight to cmdMaximum
        // also reads as "up", and a jump from the maximum to 0 as "down", so the knob wraps. With
        // a maximum of 200, going from 50 to 40 is "up". An unchanged value sends nothing.
        double dh_value = dh_slider.Value;
        string value_type = "";

        //Check if we are going from min to max or max to min
        if ((dh_value == cmdMaximum) && (cmdPrevValue == 0.0))
            value_type = "up";
        else if ((dh_value == 0.0) && (cmdPrevValue == cmdMaximum))
            value_type = "down";
        else if (cmdPrevValue > dh_value)
            value_type = "up";
        else if (cmdPrevValue < dh_value)
            value_type = "down";

        // Stored before any message is sent, so the next change is compared with this value.
        cmdPrevValue = dh_value;

        if ((value_type == "up") && (simulator == StringLookup.Get(-923243204)))
        {
            SimulatorLink.senddata("CMDUp");
        }
        else if ((value_type == "down") && (simulator == StringLookup.Get(-923243204)))
        {
            SimulatorLink.senddata("CMDDown");
        }
        // Under this simulator the knob adjusts pass_alt_slider locally, using the same 10-step
        // clamp as passIncIncreaseDecrease, and reports it through InstrumentLink.
        if ((value_type == "up") && (simulator == StringLookup.Get(-923244233)))
        {
            if (pass_alt_slider.Value - 10.0 < 0.0)
                pass_alt_slider.Value = 0.0;
            else
                pass_alt_slider.Value = pass_alt_slider.Value - 10.0;
            InstrumentLink.senddata("PASS->" + pass_alt_slider.Value.ToString("000"));
        }
        else if ((value_type == "down") && (simulator == StringLookup.Get(-923244233)))
        {
            if (pass_alt_slider.Value + 10.0 > 1500.0)
                pass_alt_slider.Value = 1500.0;
            else
                pass_alt_slider.Value = pass_alt_slider.Value + 10.0;
            InstrumentLink.senddata("PASS->" + pass_alt_slider.Value.ToString("000"));
        }

        if (value_type == "up")
        {
            // These two simulator strings turn the same knob movement into CLI commands.
            if ((simulator == StringLookup.Get(-923244286)) || (simulator == StringLookup.Get(-923244273)))
            {
                SimulatorLink.senddata("CLIUp");
            }
        }
        else if (value_type == "down")
        {
            if ((simulator == StringLookup.Get(-923244286)) || (simulator == StringLookup.Get(-923244273)))
            {
                SimulatorLink.senddata("CLIDown");
            }
        }
    }//End dh_slider_ValueChanged

    void pihda_cli_ValueChanged(object sender, EventArgs e)
    {
        // Uses the same direction and wrap rules as dh_slider_ValueChanged, with cliMaximum and
        // cliPrevValue, but sends messages only for one simulator.
        double pihda_value = pihda_cli_bug_slider.Value;
        string value_type = "";

        //Check if we are going from min to max or max to min
        if ((pihda_value == cliMaximum) && (cliPrevValue == 0.0))
            value_type = "up";
        else if ((pihda_value == 0.0) && (cliPrevValue == cliMaximum))
            value_type = "down";
        else if (cliPrevValue > pihda_value)
            value_type = "up";
        else if (cliPrevValue < pihda_value)
            value_type = "down";

        cliPrevValue = pihda_value;

        if ((value_type == "up") && (simulator == StringLookup.Get(-923243204)))
        {
            SimulatorLink.senddata("OK");
        }
        else if ((value_type == "down") && (simulator == StringLookup.Get(-923243204)))
        {
            SimulatorLink.senddata("STEP");
        }
    }

    /// <summary>
    /// Fits a spline to each coordinate and value pair. The results are passed back into
    /// Utility.Spline.getNewSpline together with the same two arrays.
    /// </summary>
    private void initializeSpline()
    {
        //Construct coefficient matrix for the spline functions
        coefficients = Utility.Spline.initializeSpline(springCoordValue, simulatedCMD1CoordValue);

        //Construct second coefficient matrix - will be need for the simulator
        lowCoefficients = Utility.Spline.initializeSpline(lowCoordValue, simulatedCMD2CoordValue);
    }

    private void serialCommTimerStuff(object sender, EventArgs e)
    {
        // Only presses in this list are acted on and removed, and other presses are left in
        // ButtonData.
        string[] keys = { "Key6", "Key2", "Key20", "Key18", "Key5", "Key1" };

        try
        {
            MemoryMap.FlightData.read();
            MemoryMap.EnviroData.read();
            MemoryMap.AcfSystemsData.read();
            MemoryMap.MiscData.read();

            // A simulator change immediately re-evaluates the backlight, because it depends on the
            // simulator string.
            if (simulator != MemoryMap.MiscData.data.Simulator)
            {
                simulator = MemoryMap.MiscData.data.Simulator;
                setBackLightOn(steppingGroup.Visible && simulator == StringLookup.Get(-923243204));
            }

            double temp2, temp;

            temp2 = MemoryMap.FlightData.data.RadioAltPilot;
            temp = slew_slider.Value;

            if (temp != temp2)
            {
                // A new radio altitude starts a glide that simulatorTimer_Tick plays out in steps
                // of 50 ms. For example, a needle at 100, a new value of 150 and a count of 10
                // give steps of 5 ft over 500 ms.
                increment_count = steppingIncrementCount;
                RadioAltPilotIncrement = (temp2 - temp) / increment_count;
            }
            else
            {
                increment_count = 0;
                RadioAltPilotIncrement = 0.0;
            }

            // Under the lookup simulator, the two bug values are converted through the splines and
            // rounded to two places, so 80.125 becomes 80.13. Other simulators copy DHBugPilot
            // directly.
            if (!dragFlag)
            {
                if (simulator == StringLookup.Get(-923243204))
                {
                    if (coefficients == null)
                        initializeSpline();

                    temp = pass_alt_slider.Value;
                    temp2 = MemoryMap.FlightData.data.DHBugLow;

                    temp2 = Utility.Spline.getNewSpline(springCoordValue, simulatedCMD1CoordValue, coefficients, temp2);
                    temp2 = Math.Round(temp2, 2, MidpointRounding.AwayFromZero);
                    // A slider is written only when its value differs, to avoid needless updates.
                    if (temp2 != temp)
                    {
                        pass_alt_slider.Value = temp2;
                    }
                    temp = pilotBug_slider.Value;
                    temp2 = MemoryMap.FlightData.data.DHBugHigh;
                    temp2 = Utility.Spline.getNewSpline(lowCoordValue, simulatedCMD2CoordValue, lowCoefficients, temp2);
                    temp2 = Math.Round(temp2, 2, MidpointRounding.AwayFromZero);
                    if (temp2 != temp)
                    {
                        pilotBug_slider.Value = temp2;
                    }
                }
                else
                {
                    temp = pass_alt_slider.Value;
                    temp2 = MemoryMap.FlightData.data.DHBugPilot;
                    if (temp2 != temp)
                    {
                        pass_alt_slider.Value = temp2;
                    }
                }
            }//End If (!dragFlag)

            // Without battery power, both lights are off. With power, the first light is on only
            // when the altitude is above 0 and below the pass bug: 0 gives off, 30 with a bug of
            // 50 gives on.
            if ((MemoryMap.AcfSystemsData.data.Battery1PowerOn > 0.0f) || (MemoryMap.AcfSystemsData.data.Battery2PowerOn > 0.0f))
            {
                if (slew_slider.Value < pass_alt_slider.Value)
                {
                    if (slew_slider.Value <= 0)
                    {
                        sadapt1_slider.Value = 0;
                    }
                    else
                        sadapt1_slider.Value = 1;
                }
                else
                    sadapt1_slider.Value = 0; //Off

                // The second light additionally requires the lookup simulator.
                if ((slew_slider.Value > pilotBug_slider.Value) && (simulator == StringLookup.Get(-923243204)))
                    sadapt2_slider.Value = 1; //On
                else
                    sadapt2_slider.Value = 0; //Off
            }
            else
            {
                sadapt1_slider.Value = 0;
                sadapt2_slider.Value = 0;
            }

            // A handled press is removed after dispatch so that the next tick does not repeat it.
            MemoryMap.ButtonData.getButtonPress();
            if (keys.Contains(MemoryMap.ButtonData.data.ButtonPressed))
            {
                if (simulator == StringLookup.Get(-923244233))
                {
                    passIncIncreaseDecrease(MemoryMap.ButtonData.data.ButtonPressed);
                }
                else if ((simulator == StringLookup.Get(-923244286)) || (simulator == StringLookup.Get(-923244273)))
                {
                    cliIncUpDown(MemoryMap.ButtonData.data.ButtonPressed);
                }
                else
                {
                    cmdIncUpDown(MemoryMap.ButtonData.data.ButtonPressed);
                }
                MemoryMap.ButtonData.removeButtonPress();
            }

            // The instrument lighting setting selects which single group follows darkness. The
            // group shows only while IsDark is above zero and night mode is enabled.
            if (Utility.InstrumentSettings.instrumentLighting == StringLookup.Get(-923244181))
            {
                showinggroup.Visible = MemoryMap.EnviroData.data.IsDark > 0.0 && Utility.InstrumentSettings.enableNightMode;
            }
            else if (Utility.InstrumentSettings.instrumentLighting == StringLookup.Get(-923244175))
            {
                topLightingGroup.Visible = (MemoryMap.EnviroData.data.IsDark > 0.0) && Utility.InstrumentSettings.enableNightMode;
            }

        }//End try
        catch (Exception)
        {

        }//End catch
    }//End serialCommTimerStuff
    #endregion Widget Interaction Events

    //This section specifies the context menu items appearance and actions
    //******************************************************
    #region Context Menu Specification and Events

    private void alwaysLockPositionMenuItem_CheckedChanged(object sender, System.EventArgs e)
    {
        // While locked, Reset Zoom is disabled, matching the wheel handler that refuses zoom
        // changes.
        resetZoomMenuItem.Enabled = !alwaysLockPositionMenuItem.Checked;
    }//End alwaysLockPositionMenuItem_CheckedChanged

    private void resetZoomMenuItem_Click(object sender, EventArgs e)
    {
        // Resets to 260 by 260 but does not save. The value is written on the next deactivate or
        // zoom.
        zoomScale = 1.0;
        setZoomScaleSize(zoomScale);
    }

    private void quitMenuItem_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void setBackLightOn(bool s)
    {
        // Hides or shows the pilot bug, the integral lighting scale and, only if stepping is
        // visible, the CLI bug joint.
        Scale integralLightingScale = this.indicatorWidget1.Instrument.GetObject("IntegralLighting") as Scale;

        pilotBug_slider.Visible = s;
        integralLightingScale.Visible = s;
        pihda_cli_bug_joint.Visible = s && steppingGroup.Visible;
    }

    /// <summary>
    /// Over the three named elements, the context menu is removed and a hand cursor is shown.
    /// Elsewhere, the menu is restored unless the instrument is locked.
    /// </summary>
    private void indicatorWidget1_MouseMove(object sender, MouseEventArgs e)
    {
        Element element = indicatorWidget1.GetElementAt(e.X, e.Y);
        if ((string.Compare(element.Name, "Ref") == 0) || (string.Compare(element.Name, "hre") == 0) || (string.Compare(element.Name, "ref find") == 0))
        {
            indicatorWidget1.ContextMenuStrip = null;
            this.Cursor = Cursors.Hand;
        }
        else
        {
            indicatorWidget1.ContextMenuStrip = InstrumentSettings.lockInstrument ? null : menuStrip;
            this.Cursor = Cursors.Default;
        }
    }

    private void bezelMenuItem_Click(object sender, System.EventArgs e)
    {
        // Stores the state that the item text names, then reapplies it through setDHStates. When
        // the item ends up unchecked, the section is written with a null key and value instead of
        // a state.
        if (bezelMenuItem.Checked && bezelMenuItem.Text == "Show 100 ft Stepping")
        {
            IniFiles.WriteInstrumentIni("Stepping State Positions", "Stepping", true.ToString());
        }
        else if (bezelMenuItem.Checked && bezelMenuItem.Text == "Hide 100 ft Stepping")
        {
            IniFiles.WriteInstrumentIni("Stepping State Positions", "Stepping", false.ToString());
        }
        else
        {
            IniFiles.WriteInstrumentIni("Stepping State Positions", null, null);
        }
        setDHStates();
    }

    #endregion Context Menu Event Handlers

    protected override void Dispose(bool disposing)
    {
        // Disposes the designer container, which owns both form timers and the context menu.
        if (disposing && (components != null)) 
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    //Initializes instrument elements, their properties and events
    //******************************************************
    #region  Initialize Instrument Elements, Properties and Events
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadioAltimeterForm));
        this.simulatorTimer = new System.Windows.Forms.Timer(this.components);
        this.indicatorWidget1 = new PerpetuumSoft.Instrumentation.Windows.Forms.IndicatorWidget();
        this.menuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.alwaysLockPositionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.bezelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.resetZoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.quitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.serialCommTimer = new System.Windows.Forms.Timer(this.components);
        this.menuStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // simulatorTimer
        // 
        this.simulatorTimer.Interval = 50;
        this.simulatorTimer.Tick += new System.EventHandler(this.simulatorTimer_Tick);
        // 
        // indicatorWidget1
        // 
        this.indicatorWidget1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
        this.indicatorWidget1.ContextMenuStrip = this.menuStrip;
        this.indicatorWidget1.Cursor = System.Windows.Forms.Cursors.Default;
        this.indicatorWidget1.HideFocusRectangle = true;
        this.indicatorWidget1.InstrumentationStream = resources.GetString("indicatorWidget1.InstrumentationStream");
        this.indicatorWidget1.Location = new System.Drawing.Point(0, 0);
        this.indicatorWidget1.Maximum = 0;
        this.indicatorWidget1.Minimum = 0;
        this.indicatorWidget1.Name = "indicatorWidget1";
        this.indicatorWidget1.Size = new System.Drawing.Size(260, 260);
        this.indicatorWidget1.SliderName = "Slider";
        this.indicatorWidget1.TabIndex = 2;
        this.indicatorWidget1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.indicatorWidget1_KeyDown);
        this.indicatorWidget1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.indicatorWidget1_MouseDown);
        this.indicatorWidget1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.indicatorWidget1_MouseMove);
        this.indicatorWidget1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.indicatorWidget1_MouseUp);
        // 
        // menuStrip
        // 
        this.menuStrip.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.alwaysLockPositionMenuItem,
        this.bezelMenuItem,
        this.toolStripSeparator,
        this.resetZoomMenuItem,
        this.toolStripSeparator2,
        this.quitMenuItem});
        this.menuStrip.Name = "contextMenu";
        this.menuStrip.Size = new System.Drawing.Size(186, 104);
        // 
        // alwaysLockPositionMenuItem
        // 
        this.alwaysLockPositionMenuItem.CheckOnClick = true;
        this.alwaysLockPositionMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("key18.Image")));
        this.alwaysLockPositionMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.alwaysLockPositionMenuItem.Name = "key18";
        this.alwaysLockPositionMenuItem.Size = new System.Drawing.Size(185, 22);
        this.alwaysLockPositionMenuItem.Text = "Lock Position";
        this.alwaysLockPositionMenuItem.ToolTipText = "Show and hide the elements on the widget";
        this.alwaysLockPositionMenuItem.CheckedChanged += new System.EventHandler(this.alwaysLockPositionMenuItem_CheckedChanged);
        this.alwaysLockPositionMenuItem.Click += new System.EventHandler(this.alwaysLockPositionMenuItem_Click);
        // 
        // bezelMenuItem
        // 
        this.bezelMenuItem.CheckOnClick = true;
        this.bezelMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("key2.Image")));
        this.bezelMenuItem.Name = "key2";
        this.bezelMenuItem.Size = new System.Drawing.Size(185, 22);
        this.bezelMenuItem.Text = "Show 100 ft Stepping";
        this.bezelMenuItem.Click += new System.EventHandler(this.bezelMenuItem_Click);
        // 
        // toolStripSeparator
        // 
        this.toolStripSeparator.Name = "toolStripSeparator";
        this.toolStripSeparator.Size = new System.Drawing.Size(182, 6);
        // 
        // resetZoomMenuItem
        // 
        this.resetZoomMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("resetZoomMenuItem.Image")));
        this.resetZoomMenuItem.Name = "resetZoomMenuItem";
        this.resetZoomMenuItem.Size = new System.Drawing.Size(185, 22);
        this.resetZoomMenuItem.Text = "Reset Zoom";
        this.resetZoomMenuItem.Click += new System.EventHandler(this.resetZoomMenuItem_Click);
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(182, 6);
        // 
        // quitMenuItem
        // 
        this.quitMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("quitMenuItem.Image")));
        this.quitMenuItem.Name = "quitMenuItem";
        this.quitMenuItem.Size = new System.Drawing.Size(185, 22);
        this.quitMenuItem.Text = "Quit Gauge";
        this.quitMenuItem.ToolTipText = "Save gauge setup and exit";
        this.quitMenuItem.Click += new System.EventHandler(this.quitMenuItem_Click);
        // 
        // serialCommTimer
        // 
        this.serialCommTimer.Tick += new System.EventHandler(this.serialCommTimerStuff);
        // 
        // RadioAltimeterForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.DarkSlateGray;
        this.ClientSize = new System.Drawing.Size(260, 260);
        this.ControlBox = false;
        this.Controls.Add(this.indicatorWidget1);
        this.DoubleBuffered = true;
        this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ForeColor = System.Drawing.SystemColors.ControlText;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Widget";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.TopMost = true;
        this.TransparencyKey = System.Drawing.Color.DarkSlateGray;
        this.Deactivate += new System.EventHandler(this.Form_Deactivate);
        this.Load += new System.EventHandler(this.indicatorWidget1_Load);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.indicatorWidget1_KeyDown);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.indicatorWidget1_MouseDown);
        this.menuStrip.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion


}//End Class RadioAltimeterForm
