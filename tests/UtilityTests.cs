/*
 * Covers the non-visual utilities: instrument ini reads and writes, including removal of a whole
 * section, spline interpolation through given knots, command line parsing into static
 * InstrumentSettings, and shared memory maps that a second mapping of the same name can read.
 */
using System;
using System.IO;
using Utility;
using Xunit;

public class UtilityTests
{
    [Fact]
    public void IniFilesReadWriteAndRemoveWholeSections()
    {
        // A fresh GUID directory means no earlier file exists, so a missing key reads as null.
        ApplicationSettings.iniPathInstrument = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Panel", "Instrument.ini");
        Assert.Null(IniFiles.ReadInstrumentIni("Zoom Scale", "Zoom"));

        // A second write to the same key replaces the value. Lookups are scoped by section, so
        // Zoom under Screen Position reads null.
        IniFiles.WriteInstrumentIni("Zoom Scale", "Zoom", "1.5");
        IniFiles.WriteInstrumentIni("Screen Position", "X", "10");
        IniFiles.WriteInstrumentIni("Zoom Scale", "Zoom", "2");
        Assert.Equal("2", IniFiles.ReadInstrumentIni("Zoom Scale", "Zoom"));
        Assert.Equal("10", IniFiles.ReadInstrumentIni("Screen Position", "X"));
        Assert.Null(IniFiles.ReadInstrumentIni("Screen Position", "Zoom"));

        // Passing a null key and value removes the whole Zoom Scale section and leaves the other
        // sections untouched.
        IniFiles.WriteInstrumentIni("Zoom Scale", null, null);
        Assert.Null(IniFiles.ReadInstrumentIni("Zoom Scale", "Zoom"));
        Assert.Equal("10", IniFiles.ReadInstrumentIni("Screen Position", "X"));
    }

    [Fact]
    public void SplinePassesThroughEachKnotAndSmoothlyBetween()
    {
        double[] x = { 0.0, 0.1, 0.2, 0.5 };
        double[] y = { 0.0, 40.0, 80.0, 500.0 };
        // Coefficients are computed once from the knots and passed to every evaluation. Evaluating
        // at a knot returns its y to nine decimal places.
        double[] coefficients = Spline.initializeSpline(x, y);
        for (int i = 0; i < x.Length; i++)
            Assert.Equal(y[i], Spline.getNewSpline(x, y, coefficients, x[i]), 9);

        // Smooth: at each inner knot the slopes from the left and from the right agree.
        for (int i = 1; i < x.Length - 1; i++)
        {
            // One-sided difference quotients with a step of 1e-6. Agreement to one decimal place
            // shows the slope is continuous at each inner knot.
            double left = (y[i] - Spline.getNewSpline(x, y, coefficients, x[i] - 1e-6)) / 1e-6;
            double right = (Spline.getNewSpline(x, y, coefficients, x[i] + 1e-6) - y[i]) / 1e-6;
            Assert.Equal(left, right, 1);
        }
    }

    [Fact]
    public void ParseCommandLineReadsTheDocumentedOrder()
    {
        try
        {
            // The two trailing arguments are not read by the assertion. Joining all nine settings
            // checks order and conversion in one comparison.
            StartUp.parseCommandLine(new[] { "RadioAltimeter.exe", "Panel", "3", "127.0.0.1", "6000", "True", "True", "-923244181", "True", "40", "x", "y" });
            Assert.Equal("Panel 3 127.0.0.1 6000 True True -923244181 True 40", string.Join(" ", InstrumentSettings.panelName, InstrumentSettings.instrumentNumber,
                InstrumentSettings.interfaceIPAddress, InstrumentSettings.interfacePortNumber, InstrumentSettings.lockInstrument, InstrumentSettings.showBezel,
                InstrumentSettings.instrumentLighting, InstrumentSettings.enableNightMode, InstrumentSettings.valueReadInterval));
        }
        finally
        {
            // Restores the statics that parsing set, so later gauge tests start unlocked, without
            // a bezel, with night mode off and with no lighting group.
            InstrumentSettings.lockInstrument = InstrumentSettings.showBezel = InstrumentSettings.enableNightMode = false;
            InstrumentSettings.instrumentLighting = null;
        }
    }

    [Fact]
    public void AMapSeesWhatAnotherMappingOfItsFileHolds()
    {
        MemoryMap.FlightData.openOrCreate();
        MemoryMap.FlightData.initialize();
        MemoryMap.FlightData.data.RadioAltPilot = 321.5;
        MemoryMap.FlightData.write();
        MemoryMap.MiscData.openOrCreate();
        MemoryMap.MiscData.initialize();
        MemoryMap.MiscData.data.Simulator = "-923244233";
        MemoryMap.MiscData.write();

        // New maps opened with the same names see the values written through the static maps.
        // initialize on the second mapping leaves those stored values in place.
        MemoryMap.Map<MemoryMap.FlightValues> flight = new MemoryMap.Map<MemoryMap.FlightValues>("FlightData");
        flight.openOrCreate();
        flight.initialize();
        Assert.Equal(321.5, flight.data.RadioAltPilot);
        MemoryMap.Map<MemoryMap.MiscValues> misc = new MemoryMap.Map<MemoryMap.MiscValues>("MiscData");
        misc.openOrCreate();
        misc.initialize();
        Assert.Equal("-923244233", misc.data.Simulator);
    }
}
