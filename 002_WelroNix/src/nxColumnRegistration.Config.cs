using System;
using System.Reflection;

namespace WelroNix
{
    /// <summary>
    /// The names and the version rule the column registration works with.
    /// </summary>
    public static partial class nxColumnRegistration
    {
        /// <summary>
        /// Name of the file of registered columns, in the config and the data folder.
        /// </summary>
        private static string WelroNixColumnName
        {
            get { return "WelroNix.Columns.Column.config"; }
        }

        /// <summary>
        /// Whether the assembly named by first (a display name, "Name, Version=..., ...") has a
        /// later version than the one named by second.
        /// </summary>
        private static bool LaterVersion(string first, string second)
        {
            return new AssemblyName(first).Version > new AssemblyName(second).Version;
        }
    }
}
