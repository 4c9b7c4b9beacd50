using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Drawing.Design;
using System.Security.Permissions;
using static WelroNix.Module;
namespace WelroNix
{
/// <summary>
/// Represents a sophisticated control that allows the user to select a value from the popup control
/// </summary>
[ToolboxItem(true)]
[ToolboxBitmap(typeof(nxTextBox),"Resources.Icons.nxFontPicker.bmp")]
public class nxFontPicker : nxBasePicker, InxFontPickerProperties
{
#region Contructor
/// <summary>
/// The default value is set through the Value setter, so the same path runs as for any later
/// assignment.
/// </summary>
public nxFontPicker()
{
// 8.25 points in GraphicsUnit.Point with gdiCharSet 0, the ANSI value in FontCharSet.
Value = new Font("Microsoft Sans Serif",8.25f,FontStyle.Regular,GraphicsUnit.Point ,0);
}
#endregion
#region Implementation
/// <summary>
/// Gets or sets a value indicating whether the font value may change to support a different script
/// </summary>
[Category("WelroNix")]
public bool AllowScriptChange
{
get
{
// The body is resolved through Module.Invoke by index. A delegate of another type makes the cast
// throw InvalidCastException.
return ((GetAllowScriptChangeProc)Module.Invoke.Invoke(539))(this);
}
set
{
((SetAllowScriptChangeProc)Module.Invoke.Invoke(540))(this,value);
}
}
/// <summary>
/// Gets or sets the value of the control
/// </summary>
[Category("WelroNix")]
public new Font Value
{
// The Font-typed Value hides the base member, so access through the base type reaches a different
// property.
get
{
return ((GetValueProc)Module.Invoke.Invoke(541))(this);
}
set
{
((SetValueProc)Module.Invoke.Invoke(542))(this,value);
}
}
/// <summary>
/// Forces a repaint
/// </summary>
public override void Refresh()
{
((RefreshProc)Module.Invoke.Invoke(543))(this);
}
/// <summary>
/// Handles the creation of the behind popup control shown after clicking the drop down button
/// </summary>
/// <returns></returns>
protected override InxPickerControl CreatePickerControl()
=> ((CreatePickerControlProc)Module.Invoke.Invoke(544))(this);
/// <summary>
/// 
/// </summary>
protected override void BeforeDrop()
{
	((BeforeDropProc)Module.Invoke.Invoke(545))(this);
}
#endregion
#region Extended Operations
/// <summary>
/// 
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
protected override void DropDownControl_Close(object sender, System.EventArgs e)
{
	((DropDownControlCloseProc)Module.Invoke.Invoke(546))(this,sender,e);
}
#endregion
#region Extended Regions
/// <summary>
/// Each signature must match the delegate returned for its index. The first parameter is the
/// picker.
/// </summary>
private delegate void BeforeDropProc(nxFontPicker p0);
private delegate InxPickerControl CreatePickerControlProc(nxFontPicker p0);
private delegate void DropDownControlCloseProc(nxFontPicker p0, object sender, EventArgs e);
private delegate void RefreshProc(nxFontPicker p0);
private delegate bool GetAllowScriptChangeProc(nxFontPicker p0);
private delegate Font GetValueProc(nxFontPicker p0);
private delegate void SetAllowScriptChangeProc(nxFontPicker p0, bool value);
private delegate void SetValueProc(nxFontPicker p0, Font value);
#endregion
}
}
