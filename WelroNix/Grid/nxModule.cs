namespace WelroNix
{
    /// <summary>
    /// The grid's own message texts, by name.
    /// </summary>
    public static class nxModule
    {
        /// <summary>
        /// The text stored under name; the name itself when there is none.
        /// </summary>
        public static string GetResString(string name)
        {
            switch (name)
            {
                case "nxCol_NullMsg": return "(null)";
                case "nxCol_UnboundMsg": return "(unbound)";
                default: return name;
            }
        }
    }
}
