using System.Globalization;

namespace Utility
{
    /// <summary>
    /// The gauge names its own strings by id. Get gives the id's digits as text, so equal ids
    /// compare equal: the interface reports a simulator, and the lighting setting names a mode,
    /// by these texts.
    /// </summary>
    public static class StringLookup
    {
        public static string Get(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
