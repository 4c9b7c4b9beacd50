/*
 * Picker with no members of its own; all behaviour comes from nxBasePicker.
 */
using System.ComponentModel;

namespace WelroNix
{
    [ToolboxItem(true)]
    public class nxUserPicker : nxBasePicker
    {
        public nxUserPicker()
        {
        }
    }
}
