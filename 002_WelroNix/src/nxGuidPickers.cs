using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Drawing.Design;
using System.Security.Permissions;

using static WelroNix.Module;

namespace WelroNix
{
/// <summary>
/// Represents a WelroNix Specialized Guid Picker
/// </summary>
[ToolboxItem(true)]
public class nxGuidPicker : nxBasePicker, InxGuidPickerProperties
{
#region Code Behind
#region Class Constructors
/// <summary>
/// Constructs a nxGuidPicker object
/// </summary>
public nxGuidPicker()
{
// Every new picker starts at Guid.Empty, all zeros, assigned through the setter like any later
// value.
Value = Guid.Empty;
}

#endregion
#region Properties
/// <summary>
/// Gets or sets a GUID value
/// </summary>
[Category("WelroNix")]
public new Guid Value
{
// Hides the base Value with a Guid-typed one. Callers using the base type see the base member.
get 
{  
// Resolved through Module.Invoke by index. The cast throws InvalidCastException if the delegate
// type differs.
return ((GetValueProc)Module.Invoke.Invoke(553))(this);
}
set
{
((SetValueProc)Module.Invoke.Invoke(554))(this,value);
}
}
#endregion
#region Handlers
/// <summary>
/// 
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
protected override void DropDownControl_Close(object sender, System.EventArgs e)
{
	((DropDownControlCloseProc)Module.Invoke.Invoke(555)).Invoke(this,sender,e);
    }
#endregion
#endregion
#region Factory Material
/// <summary>
/// Redraws the control
/// </summary>
public override void Refresh()
{((RefreshProc)Module.Invoke.Invoke(556))(this);
 }
#endregion
#region Private Procedures
protected override void BeforeDrop()
{
	((BeforeDropProc)Module.Invoke.Invoke(557))(this);
}
#endregion
#region Factory Material
/// <summary>
/// Gets the drop down control of a nxGuidPicker
/// </summary>
/// <returns></returns>
protected override InxPickerControl CreatePickerControl() => ((CreatePickerControlProc)Module.Invoke.Invoke(558))(this);
#endregion
#region Extended Regions
/// <summary>
/// Each signature must match the delegate returned for its index. The first parameter is the
/// picker.
/// </summary>
private delegate void BeforeDropProc(nxGuidPicker p0);
private delegate InxPickerControl CreatePickerControlProc(nxGuidPicker p0);
private delegate void DropDownControlCloseProc(nxGuidPicker p0, object sender, EventArgs e);
private delegate void RefreshProc(nxGuidPicker p0);
private delegate Guid GetValueProc(nxGuidPicker p0);
private delegate void SetValueProc(nxGuidPicker p0, Guid value);
#endregion
}
}
