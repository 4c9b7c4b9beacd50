namespace WelroNix.NorsaLia
{
    using System;

    /// <summary>
    /// One value of an enumeration, shown by its name in a list.
    /// </summary>
    public class nxEnumItem
    {
        public nxEnumItem(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; private set; }

        /// <summary>
        /// The value as the enumeration's underlying type, so that a byte enum reads back as byte.
        /// </summary>
        public object Value { get; private set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
