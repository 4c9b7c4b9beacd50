namespace WelroNix.NorsaLia
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The values of an enumeration as nxEnumItems, in declaration order, to fill a list.
    /// </summary>
    public class nxEnumItemCollection : List<nxEnumItem>
    {
        public nxEnumItemCollection(Type enumType)
        {
            Type underlying = Enum.GetUnderlyingType(enumType);
            foreach (string name in Enum.GetNames(enumType))
            {
                this.Add(new nxEnumItem(name, Convert.ChangeType(Enum.Parse(enumType, name), underlying)));
            }
        }
    }
}
