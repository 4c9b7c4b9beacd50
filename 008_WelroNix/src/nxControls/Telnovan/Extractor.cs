namespace nxControls.Telnovan
{
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Reads the files embedded in the program.
    /// </summary>
    public static class Extractor
    {
        /// <summary>
        /// The bytes of the program's embedded resource of that manifest name
        /// ("nxControls.Images.logoButton.bmp").
        /// </summary>
        public static byte[] GetEmbeddedResource(string name)
        {
            using (Stream stream = typeof(Extractor).Assembly.GetManifestResourceStream(name))
            using (MemoryStream bytes = new MemoryStream())
            {
                stream.CopyTo(bytes);
                return bytes.ToArray();
            }
        }
    }
}
