using System.ComponentModel;

namespace WelroNix
{
/// <summary>
/// Represents a user defined picker
/// </summary>
[ToolboxItem(true)]
public class nxUserPicker : nxBasePicker
{
/// <summary>
/// Adds nothing to nxBasePicker. All behaviour comes from the base class.
/// </summary>
public nxUserPicker()
{
}
}
}
