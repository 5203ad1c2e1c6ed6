namespace Utility
{
    /// <summary>
    /// Where the gauge keeps its files: the program folder and the ini file in use.
    /// </summary>
    public static class ApplicationSettings
    {
        public static string dataFilePath;
        public static string iniPathInstrument;
    }
}
