namespace WelroNix
{
    /// <summary>
    /// The grid as XML, for the editors that keep it.
    /// </summary>
    public static class nxNextGridXmlExport
    {
        /// <summary>
        /// The grid's columns and cell values, as its Xml property writes them.
        /// </summary>
        public static string Export(NextGrid grid)
        {
            return grid.Xml;
        }
    }
}
