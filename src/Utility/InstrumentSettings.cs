namespace Utility
{
    /// <summary>
    /// The gauge's settings. A panel launch line overwrites them through StartUp.parseCommandLine;
    /// the defaults serve the gauge started on its own.
    /// </summary>
    public static class InstrumentSettings
    {
        /// <summary>
        /// The number of 50 ms steps of each needle glide. It is read in a field initializer of
        /// the form, before any launch line is parsed.
        /// </summary>
        public static int defaultStepping = 10;
        public static string panelName;
        public static string instrumentNumber;
        public static string interfaceIPAddress;
        public static int interfacePortNumber;
        public static bool lockInstrument;
        public static bool showBezel;
        public static string instrumentLighting;
        public static bool enableNightMode;
        /// <summary>
        /// Milliseconds between two reads of the shared memory.
        /// </summary>
        public static int valueReadInterval = 500;
        /// <summary>
        /// The licence flag. Nothing sets it: unlicensed, the widget hides after 10 minutes.
        /// </summary>
        public static bool instrumentLicensed = false;
    }
}
