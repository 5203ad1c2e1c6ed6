using System;

namespace Utility
{
    public static class StartUp
    {
        /// <summary>
        /// Reads the panel launch line: after the program path come panel name, instrument
        /// number, interface address, interface port, lock, show bezel, lighting mode, night mode
        /// and read interval in milliseconds. The last two values belong to settings this gauge
        /// does not have and are left unread.
        /// </summary>
        public static void parseCommandLine(string[] args)
        {
            InstrumentSettings.panelName = args[1];
            InstrumentSettings.instrumentNumber = args[2];
            InstrumentSettings.interfaceIPAddress = args[3];
            InstrumentSettings.interfacePortNumber = int.Parse(args[4]);
            InstrumentSettings.lockInstrument = Convert.ToBoolean(args[5]);
            InstrumentSettings.showBezel = Convert.ToBoolean(args[6]);
            InstrumentSettings.instrumentLighting = args[7];
            InstrumentSettings.enableNightMode = Convert.ToBoolean(args[8]);
            InstrumentSettings.valueReadInterval = int.Parse(args[9]);
        }
    }
}
