using System;
using System.Reflection;

namespace WelroNix
{
    /// <summary>
    /// Facts about the running environment that the column registration logs and tests.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// The version of the runtime the library runs on, "4.0.30319.42000" on .NET 4.
        /// </summary>
        public static string RuntimeVersion
        {
            get { return Environment.Version.ToString(); }
        }

        /// <summary>
        /// The assembly's name, version and culture: "WelroNix, 1.0.0.0, neutral".
        /// </summary>
        public static string NameVersionCulture(this Assembly assembly)
        {
            AssemblyName name = assembly.GetName();
            string culture = string.IsNullOrEmpty(name.CultureName) ? "neutral" : name.CultureName;
            return name.Name + ", " + name.Version + ", " + culture;
        }
    }
}
