/*
 * A per-scheme value table. It has one slot per member of the enum type argument, filled at
 * construction with default(T) or a given default. Slots are read and written by casting an
 * nxColorSchemes member to int as the index, which relies on the members being numbered 0, 1, 2
 * and so on in order. GetValue returns the boxed slot for non-generic callers.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace WelroNix
{
    internal class nxColorSchemeValues<NxColorSchemes, T> : CollectionBase, nxColorScheme.InxColorSchemeValues
    {
        public nxColorSchemeValues()
        {
            foreach (object scheme in System.Enum.GetValues(typeof(NxColorSchemes)))
            {
                List.Add(default(T));
            }
        }

        public nxColorSchemeValues(T defaultValue)
        {
            foreach (object scheme in System.Enum.GetValues(typeof(NxColorSchemes)))
            {
                List.Add(defaultValue);
            }
        }

        #region Public Members

        public T this[nxColorScheme.nxColorSchemes scheme]
        {
            get
            {
                return (T)List[(int)scheme];
            }
            set
            {
                List[(int)scheme] = value;
            }
        }
        public object GetValue(nxColorScheme.nxColorSchemes scheme)
        {
            return List[(int)scheme];
        }

        #endregion
    }
}
