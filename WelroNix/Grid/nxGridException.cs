using System;

namespace WelroNix
{
    /// <summary>
    /// Thrown by the grid's data classes, for example when a CSV record cannot be read.
    /// </summary>
    [Serializable]
    public class nxGridException : Exception
    {
        public nxGridException(string message) : base(message)
        {
        }
    }
}
