/*
 * Wraps an nxFilePickerControl drop-down as a picker field. Each property reads or writes the
 * same-named property on DropDownControl, cast to nxFilePickerControl, so the picker keeps no
 * file-list state of its own. The casts succeed because CreatePickerControl supplies that
 * drop-down type. When the drop-down closes, its selected path is written back through Value,
 * which re-runs the drop-down's lookup and refreshes the picker before the base close handling
 * runs.
 */
using System;
 using System.ComponentModel;
 using System.ComponentModel.Design;
 using System.IO;
 using System.Windows.Forms;
 using WelroNix.NorsaLia;
 
namespace WelroNix
{
  [ToolboxItem(true)]
  public class nxFilePicker : nxBasePicker, InxFilePickerProperties, InxBasePickerproperties
  {
  #region Constructors (FilePicker) 
  /// <summary>
  /// The defaults go through the forwarding properties, so they land on the drop-down. Setting
  /// Value to "." there refills the list from the drop-down's baseDirectory, and the baseDirectory
  /// assignment then clears and refills it again from the current directory.
  /// </summary>
  public nxFilePicker() : base()
  {
    Value = ".";
    baseDirectory = Directory.GetCurrentDirectory();
    searchPattern = "*";
    wildCard = "*.*";
  }
  #endregion
   
  #region Public Methods (FilePicker) 
  
  	[Category("WelroNix")]
	[DefaultValue(".")]
    public string baseDirectory 
    {
      get 
      { 
        return ((nxFilePickerControl)DropDownControl).baseDirectory;
      }

      set 
      {
        ((nxFilePickerControl)DropDownControl).baseDirectory = value;
      }
    }

  	[Category("WelroNix")]
	[DefaultValue(SearchOption.TopDirectoryOnly)]
    public SearchOption searchOption 
    {
      get 
      {
        return ((nxFilePickerControl)DropDownControl).searchOption;
      }
      
      set 
      {
        ((nxFilePickerControl)DropDownControl).searchOption = value;
      }
    }

  	[Category("WelroNix")]
	[DefaultValue("*")]
    public string searchPattern 
    {
      get 
      { 
        return ((nxFilePickerControl)DropDownControl).searchPattern;
      }

      set 
      {
        ((nxFilePickerControl)DropDownControl).searchPattern = value;
      }

    }

  	/// <summary>
  	/// -1 stands for no selected row, both when read and when written.
  	/// </summary>
  	[Category("WelroNix")]
	[DefaultValue(-1)]
    public int SelectedIndex 
    {
      get 
      { 
        return ((nxFilePickerControl)DropDownControl).SelectedIndex; 
      }

      set 
      { 
        ((nxFilePickerControl)DropDownControl).SelectedIndex = value;
      }
    }

  	[Category("WelroNix")]
	[DefaultValue(true)]
    public bool showSize 
    {
      get 
      { 
        return ((nxFilePickerControl)DropDownControl).showSize;
      }

      set 
      {
        ((nxFilePickerControl)DropDownControl).showSize = value;
      }

    }

  	[Category("WelroNix")]
	[DefaultValue(true)]
    public bool showType 
    {
      get 
      { 
        return ((nxFilePickerControl)DropDownControl).showType;
      }

      set 
      {
        ((nxFilePickerControl)DropDownControl).showType = value;
      }

    }

  	[Category("WelroNix")]
    public string Value 
    {
      get 
      { 
        return ((nxFilePickerControl)DropDownControl).Value;
      }

      // Refresh follows the drop-down update, so the picker repaints after its path changes.
      set 
      {
        ((nxFilePickerControl)DropDownControl).Value = value;
        Refresh();
      }
    }

  	[Category("WelroNix")]
    public string wildCard 
    {
      get 
      { 
        return ((nxFilePickerControl)DropDownControl).wildCard;
      }

      set 
      {
        ((nxFilePickerControl)DropDownControl).wildCard = value;
      }
    }

    public override void Refresh() 
    {
      base.Refresh();
    }

  #endregion
   
    protected override void BeforeDrop() 
    {
      base.BeforeDrop();
    }
   
    protected override InxPickerControl CreatePickerControl() 
    {
      return new nxFilePickerControl();
    }
   
    /// <summary>
    /// Writing the drop-down's own Value back through the setter makes it reload and reselect that
    /// path, or fall back to a plain reload if no row matches. It then refreshes, all before the
    /// base close handling.
    /// </summary>
    protected override void DropDownControl_Close(object sender, EventArgs e) 
    {
      Value = ((nxFilePickerControl)DropDownControl).Value;
      base.DropDownControl_Close(sender, e);
    }
   
  }
}
