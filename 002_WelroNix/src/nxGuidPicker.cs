/*
 * Defines a picker control that holds a Guid value and has a button and a text box as fields. Each
 * property accessor, event handler and private procedure does no work of its own: it asks
 * Module.Invoke.Invoke for the delegate under a fixed number, casts it to one of the private
 * delegate types below and calls it with this control first. Construction runs InitializeComponent
 * before DoInitPickerControl, so both go through that same lookup.
 */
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
[ToolboxItem(true)]
public class nxGuidPickerControl : nxBasePickerControl, InxGuidPickerProperties
{
#region Fields
private Button button1;
private TextBox textBox1;
#endregion
#region Code Behind
#region Class Constructors
public nxGuidPickerControl()
{
InitializeComponent();
DoInitPickerControl();
}
/// <summary>
/// Chains to the parameterless constructor first, so the child controls exist before
/// DoInitBaseControl receives the owner and extra controls; the control is then brought to the
/// front and repainted.
/// </summary>
public nxGuidPickerControl(Control Owner, Control[] ExtraControls) : this() {
	DoInitBaseControl(Owner, ExtraControls);
	this.BringToFront(); this.Refresh();
}
#endregion
#region Properties
/// <summary>
/// Gets or sets a GUID value
/// </summary>
[Category("WelroNix")]
public Guid Value
{
get 
{  
return ((GetValueProc)Module.Invoke.Invoke(547))(this);
}
set
{
((SetValueProc)Module.Invoke.Invoke(548))(this,value);
}
}
#endregion
#region Private Procedures
private void button1_Click(object sender, System.EventArgs e)
{
((Button1ClickProc)Module.Invoke.Invoke(549))(this,sender,e);
}
private void DoInitPickerControl()
{
	((DoInitPickerControlProc)Module.Invoke.Invoke(550))(this);}
#endregion
#endregion
#region Factory Material
#region Indutrial
private void InitializeComponent()
{((InitializeComponentProc)Module.Invoke.Invoke(551))(this);}
#endregion
#region Drying
#region Regular Procedures
/// <summary>
/// 
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
private void textBox1_TextChanged(object sender, System.EventArgs e)
{
((TextBox1TextChangedProc)Module.Invoke.Invoke(552))(this,sender,e);
}
#endregion
#endregion
#endregion
#region Extended Regions
/// <summary>
/// Each signature must match the delegate that Module.Invoke.Invoke returns for its number, because
/// a cast to a mismatched delegate type throws InvalidCastException at the call.
/// </summary>
private delegate void DoInitPickerControlProc(nxGuidPickerControl p0);
private delegate void InitializeComponentProc(nxGuidPickerControl p0);
private delegate void Button1ClickProc(nxGuidPickerControl p0, object sender, EventArgs e);
private delegate Guid GetValueProc(nxGuidPickerControl p0);
private delegate void SetValueProc(nxGuidPickerControl p0, Guid value);
private delegate void TextBox1TextChangedProc(nxGuidPickerControl p0, object sender, EventArgs e);
#endregion
}
}
