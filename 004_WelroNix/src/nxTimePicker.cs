/*
 * Shows a time of day in a picker field backed by an nxTimePickerControl drop-down. Each property
 * forwards to the drop-down, so the drop-down's fields hold the actual value. Before the drop-down
 * opens, the current Value is pushed into it. When it closes, its Value is copied back, which
 * refreshes the field text.
 */
using System;
 using System.ComponentModel;
 using System.ComponentModel.Design;
 using System.Drawing.Design;
 using System.Windows.Forms;
 using WelroNix.NorsaLia;
 
namespace WelroNix
{
  [ToolboxItem(true)]
  public class nxTimePicker : nxBasePicker, InxTimePickerProperties, InxBasePickerproperties
  {
  #region Constructors (TimeSpanPicker) 
  /// <summary>
  /// DateTime.Now.TimeOfDay carries ticks, but the drop-down keeps only hours to milliseconds, so
  /// reading Value back drops the rest: 09:05:30.2504 reads back as 09:05:30.2500000.
  /// </summary>
  public nxTimePicker() : base() 
  {
    Value = DateTime.Now.TimeOfDay;
  }
  #endregion
 
  #region Public Methods (TimeSpanPicker) 
  
  	[Category("WelroNix")]
	[TypeConverter(typeof(WelroNix.NorsaLia.nxFlagsEnumTypeConverter))]
	[DefaultValue(ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds)]
    public ClockParts clockParts 
    {
      get 
      { 
        return ((nxTimePickerControl)DropDownControl).clockParts;
      }
      
      set 
      {
        ((nxTimePickerControl)DropDownControl).clockParts = value;
      }

    }

  	[Category("WelroNix")]
	[DefaultValue(ClockTabs.Both)]
    public ClockTabs clockTabs 
    {
      get 
      {
        return ((nxTimePickerControl)DropDownControl).clockTabs;
      }

      set 
      {
        ((nxTimePickerControl)DropDownControl).clockTabs = value;
      }

    }

  	[Category("WelroNix")]
	[DefaultValue(1)]
    public int hourIncrement 
    {
      get 
      {
        return ((nxTimePickerControl)DropDownControl).hourIncrement;
      }

      set 
      {
        ((nxTimePickerControl)DropDownControl).hourIncrement = value;
      }

    }

  	[Category("WelroNix")]
	[DefaultValue(1)]
    public int minuteIncrement 
    {
      get 
      {
        return ((nxTimePickerControl)DropDownControl).minuteIncrement;
      }

      set 
      {
        ((nxTimePickerControl)DropDownControl).minuteIncrement = value;
      }

    }

  	[Category("WelroNix")]
	[DefaultValue(1)]
    public int secondIncrement 
    {
      get 
      {
        return ((nxTimePickerControl)DropDownControl).secondIncrement;
      }

      set 
      {
        ((nxTimePickerControl)DropDownControl).secondIncrement = value;
      }

    }

  	[Category("WelroNix")]
	[DefaultValue(1)]
    public int millisecondIncrement 
    {
      get 
      { 
        return ((nxTimePickerControl)DropDownControl).millisecondIncrement;
      }

      set 
      {
        ((nxTimePickerControl)DropDownControl).millisecondIncrement = value;
      }
    }

  	[Category("WelroNix")]
    public TimeSpan Value 
    {
      get 
      {  
        return ((nxTimePickerControl)DropDownControl).Value;
      }
      
      set
      { 
        ((nxTimePickerControl)DropDownControl).Value = value;
        // Refresh rewrites Text from the drop-down, so the field follows every assignment.
        Refresh();
      }

    }

    /// <summary>
    /// Replaces the base refresh with a text update only. TimeSpan.ToString() gives "hh:mm:ss",
    /// plus seven fraction digits when milliseconds are nonzero, e.g. "09:05:30.2500000".
    /// </summary>
    public override void Refresh() 
    {
      Text = Value.ToString();
    }
  #endregion
 
    /// <summary>
    /// Runs the base preparation first, then writes Value into the drop-down's fields.
    /// </summary>
    protected override void BeforeDrop() 
    {
        base.BeforeDrop();
		((nxTimePickerControl)FDropDownControl).Value = Value;
    }
   
    protected override InxPickerControl CreatePickerControl() 
    {
      return new nxTimePickerControl();
    }
   
    /// <summary>
    /// Copying the drop-down's Value through the setter also updates Text before the base close
    /// handling.
    /// </summary>
    protected override void DropDownControl_Close(object sender, EventArgs e) 
    {
      this.Value = ((nxTimePickerControl)FDropDownControl).Value;
      base.DropDownControl_Close(sender, e);
    }
   
    }
}
