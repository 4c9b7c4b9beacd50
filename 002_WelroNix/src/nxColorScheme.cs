/*
 * A single shared component that holds per-scheme values (colors, border styles, strings) in
 * static tables indexed by nxColorSchemes, and pushes them onto controls by reflection. Callers
 * register controls with AddControl and property mappings with AddMapping. A mapping links one
 * table to a control type and a property name. Setting ActiveScheme on Instance runs
 * OnNxColorSchemeChanged, which writes each mapped value into each registered control of a
 * matching type and then raises nxColorSchemeChanged. GetSchemeComponent reads one value of the
 * active scheme without touching any control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;

namespace WelroNix
{
    [DesignTimeVisible(true)]
    [ToolboxItem("WelroNix")]
    public class nxColorScheme : Component
    {
        #region Nested Types

        /// <summary>
        /// The members' int values 0 to 3 are used directly as list indices in nxColorSchemeValues,
        /// so their order and numbering must stay in step with the tables.
        /// </summary>
        public enum nxColorSchemes
        {
            Access,
            Outlook,
            Excel,
            Word
        }

        /// <summary>
        /// One mapping: take this table's value for the active scheme and write it to the property
        /// PropName of every registered control that is a Target.
        /// </summary>
        internal struct PropertyMap
        {
            internal string PropName;
            internal InxColorSchemeValues Scheme;
            internal Type Target;

            internal PropertyMap(InxColorSchemeValues Scheme, Type Target, string PropName)
            {
                this.Scheme = Scheme;
                this.Target = Target;
                this.PropName = PropName;
            }
        }
        #endregion

        #region Private Fiels
        private static readonly nxColorScheme _instance = new nxColorScheme();
        private static nxColorSchemeValues<nxColorSchemes, Color> BackColors = new nxColorSchemeValues<nxColorSchemes, Color>();
        private static nxColorSchemeValues<nxColorSchemes, BorderStyle> BorderStyles = new nxColorSchemeValues<nxColorSchemes, BorderStyle>();
        private static nxColorSchemeValues<nxColorSchemes, Color> ButtonBorders = new nxColorSchemeValues<nxColorSchemes, Color>();
        private static nxColorSchemeValues<nxColorSchemes, Color> ButtonFaces = new nxColorSchemeValues<nxColorSchemes, Color>();
        private static nxColorSchemeValues<nxColorSchemes, Color> ButtonFacesPressed = new nxColorSchemeValues<nxColorSchemes, Color>();
        private static nxColorSchemeValues<nxColorSchemes, Color> ButtonFacesSelected = new nxColorSchemeValues<nxColorSchemes, Color>();
        /// <summary>
        /// Mappings are applied in the order they were added. When two mappings write the same
        /// property of the same control, the later one wins.
        /// </summary>
        private static List<PropertyMap> ControlPropertyMaping = new List<PropertyMap>();
        private static nxColorSchemeValues<nxColorSchemes, Color> Dividers = new nxColorSchemeValues<nxColorSchemes, Color>();
        /// <summary>
        /// This backing field belongs to the instance, not to the static state. The private
        /// constructor leaves Instance as the only object, so there is still a single subscriber
        /// list.
        /// </summary>
        nxColorScheme.nxColorSchemeChangedDelegate nxColorSchemeChangedEvent;
        private static nxColorSchemes fActiveScheme = nxColorSchemes.Access;
        private static nxColorSchemeValues<nxColorSchemes, Color> ForeColors = new nxColorSchemeValues<nxColorSchemes, Color>();
        private static nxColorSchemeValues<nxColorSchemes, Color> Highlights = new nxColorSchemeValues<nxColorSchemes, Color>();
        private static nxColorSchemeValues<nxColorSchemes, Color> Menus = new nxColorSchemeValues<nxColorSchemes, Color>();
        private static nxColorSchemeValues<nxColorSchemes, Color> MenusPressed = new nxColorSchemeValues<nxColorSchemes, Color>();
        /// <summary>
        /// The list holds strong references. A control stays in it, and keeps receiving scheme
        /// values, until RemControl removes it.
        /// </summary>
        private static List<Control> RegisteredControls = new List<Control>();
        private static nxColorSchemeValues<nxColorSchemes, Color> TabBorders = new nxColorSchemeValues<nxColorSchemes, Color>();
        /// <summary>
        /// Text slots start as String.Empty, while the other tables start with default(T), for
        /// example Color.Empty.
        /// </summary>
        private static nxColorSchemeValues<nxColorSchemes, String> Texts = new nxColorSchemeValues<nxColorSchemes, String>(String.Empty);
        #endregion

        #region Constructor
        /// <summary>
        /// Static field initializers run before this body, so the tables and the mapping list
        /// already exist. Only some slots are filled here. Word gets no values, so it keeps the
        /// defaults: Color.Empty, String.Empty and the default BorderStyle.
        /// </summary>
        static nxColorScheme()
        {
            ForeColors[nxColorSchemes.Access] = Color.Red;
            ForeColors[nxColorSchemes.Outlook] = Color.Blue;
            ForeColors[nxColorSchemes.Excel] = Color.Green;

            BackColors[nxColorSchemes.Access] = Color.Bisque;
            BackColors[nxColorSchemes.Outlook] = Color.Aquamarine;
            BackColors[nxColorSchemes.Excel] = Color.Beige;

            BorderStyles[nxColorSchemes.Access] = BorderStyle.None;
            BorderStyles[nxColorSchemes.Outlook] = BorderStyle.FixedSingle;
            BorderStyles[nxColorSchemes.Excel] = BorderStyle.Fixed3D;

            Texts[nxColorSchemes.Access] = "Access";
            Texts[nxColorSchemes.Outlook] = "Outlook";
            Texts[nxColorSchemes.Excel] = "Excel";

            // Button faces are set only for Outlook. Under the other schemes, the Button.BackColor
            // mapping below writes Color.Empty.
            ButtonFaces[nxColorSchemes.Outlook] = Color.FromArgb(205, 230, 247);
            ButtonFacesPressed[nxColorSchemes.Outlook] = Color.FromArgb(146, 192, 224);
            ButtonFacesSelected[nxColorSchemes.Outlook] = Color.FromArgb(177, 214, 240);
            Menus[nxColorSchemes.Outlook] = Color.FromArgb(0, 114, 198);

            // This is the only built-in mapping: every registered Button gets its BackColor from
            // ButtonFaces.
            AddMapping(nxColorSchemeComponents.ButtonFace, typeof(Button), "BackColor");
        }

        //Private constructor so that we can ensure only a single instance exists
        private nxColorScheme()
        {
        }
        #endregion
        #region Public Properties

        //Add/remove event handlers that enable ourr component to call subscribed code that is ussed for color theme change
        public event nxColorSchemeChangedDelegate nxColorSchemeChanged
        {
            add { nxColorSchemeChangedEvent += value; }
            remove { nxColorSchemeChangedEvent -= value; }
        }
        //Make the ColorScheme component available to the outer world while ensuring only a single instance exists
        public static nxColorScheme Instance { get { return _instance; } }
        /// <summary>
        /// The setter stores the value, applies the scheme's mapped values to the registered
        /// controls and raises nxColorSchemeChanged.
        /// </summary>
        public nxColorSchemes ActiveScheme { get { return fActiveScheme; } set { fActiveScheme = value; OnNxColorSchemeChanged(); } }
        #endregion

        #region StaticMembers
        /// <summary>
        /// No duplicate check is made. A control added twice is updated twice, and RemControl
        /// removes one entry per call.
        /// </summary>
        public static void AddControl(Control sender)
        {
            RegisteredControls.Add(sender);
        }

        /// <summary>
        /// A component without a table, such as None, is silently ignored. The property name is not
        /// checked here; SetPropertyByName skips names that the control's type lacks.
        /// </summary>
        public static void AddMapping(nxColorSchemeComponents component, Type control, string property)
        {
            InxColorSchemeValues scheme = GetScheme(component);
            if (scheme != null)
            {
                ControlPropertyMaping.Add(new PropertyMap(scheme, control, property));
            }
        }

        /// <summary>
        /// Maps each component to its static table. Any member not listed returns null, which
        /// callers treat as "no table".
        /// </summary>
        private static InxColorSchemeValues GetScheme(nxColorSchemeComponents component)
        {
            switch (component)
            {
                case nxColorSchemeComponents.BackColor:
                    return BackColors;
                case nxColorSchemeComponents.BorderStyle:
                    return BorderStyles;
                case nxColorSchemeComponents.ButtonBorder:
                    return ButtonBorders;
                case nxColorSchemeComponents.ButtonFace:
                    return ButtonFaces;
                case nxColorSchemeComponents.ButtonFacePressed:
                    return ButtonFacesPressed;
                case nxColorSchemeComponents.ButtonFaceSelected:
                    return ButtonFacesSelected;
                case nxColorSchemeComponents.Divider:
                    return Dividers;
                case nxColorSchemeComponents.ForeColor:
                    return ForeColors;
                case nxColorSchemeComponents.Highlight:
                    return Highlights;
                case nxColorSchemeComponents.Menu:
                    return Menus;
                case nxColorSchemeComponents.MenuPressed:
                    return MenusPressed;
                case nxColorSchemeComponents.TabBorder:
                    return TabBorders;
                case nxColorSchemeComponents.Text:
                    return Texts;
            }
            return null;
        }

        public static T GetSchemeComponent<T>(nxColorSchemeComponents component)
        {
            return GetSchemeComponent<T>(component, default(T));
        }

        /// <summary>
        /// defaultValue is returned only when the component has no table. A slot left unset returns
        /// its stored default, not defaultValue. T must match the table's element type exactly,
        /// because the boxed value is cast directly; for example, ForeColor needs Color, which
        /// gives Color.Red under Access.
        /// </summary>
        public static T GetSchemeComponent<T>(nxColorSchemeComponents component, T defaultValue)
        {
            InxColorSchemeValues scheme = GetScheme(component);
            if (scheme != null)
            {
                return (T)scheme.GetValue(fActiveScheme);
            }

            return defaultValue;
        }

        public static void RemControl(Control sender)
        {
            RegisteredControls.Remove(sender);
        }

        /// <summary>
        /// None, a null control and a null property act as wildcards. Target is compared by exact
        /// type here, while applying a mapping also matches subclasses. Only the first match is
        /// removed.
        /// </summary>
        public static void RemMapping(nxColorSchemeComponents component, Type control, string property)
        {
            foreach (PropertyMap map in ControlPropertyMaping)
            {
                if (map.Scheme == null)
                    continue;

                if ((component == nxColorSchemeComponents.None || map.Scheme == GetScheme(component)) &&
                    (control == null || control == map.Target) &&
                    (property == null || property == map.PropName))
                {
                    ControlPropertyMaping.Remove(map);
                    // Leaving the loop right after Remove keeps the foreach from enumerating a
                    // list that has just been modified.
                    break;
                }
            }
        }

        /// <summary>
        /// The property is looked up by name on the object's runtime type and skipped if it is
        /// missing. A value of the wrong type makes SetValue throw.
        /// </summary>
        internal void SetPropertyByName(object obj, string propertyName, object propertyValue)
        {
            PropertyInfo property = obj.GetType().GetProperty(propertyName);
            if (property != null)
            {
                property.SetValue(obj, propertyValue, null);
            }
        }

        #endregion
        protected void OnNxColorSchemeChanged()
        {
            // Each registered control takes the active scheme's value of every mapping made for
            // its type, in the order the mappings were added.
            foreach (Control control in RegisteredControls)
                foreach (PropertyMap map in ControlPropertyMaping)
                    if (map.Target.IsInstanceOfType(control))
                        SetPropertyByName(control, map.PropName, map.Scheme.GetValue(fActiveScheme));
            // The event fires after all controls have their new values, so handlers see the
            // updated state.
            if (nxColorSchemeChangedEvent != null)
                nxColorSchemeChangedEvent();
        }

        #region Delegates

        /// <summary>
        /// Handlers get no arguments. They read ActiveScheme or GetSchemeComponent to learn the new
        /// values.
        /// </summary>
        public delegate void nxColorSchemeChangedDelegate();

        #endregion

        #region Interfaces

        /// <summary>
        /// This non-generic view lets PropertyMap and GetScheme hold tables of different element
        /// types side by side.
        /// </summary>
        internal interface InxColorSchemeValues
        {
            object GetValue(nxColorSchemes t);
        }

        #endregion
    }
}
