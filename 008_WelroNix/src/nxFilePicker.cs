/*
 * Holds a file path as the picker's Value and keeps the settings used to list files: base
 * directory, search pattern, search option, wildcard, and the size and type columns. The drop-down
 * is an nxFilePickerControl created on demand. BeforeDrop copies this picker's settings into it
 * each time it opens. When it closes, the drop-down's Value is copied back. The showSize, showType
 * and SelectedIndex properties keep no state of their own and read and write the drop-down control
 * directly.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WelroNix;
using WelroNix.NorsaLia;
namespace WelroNix
{
	[ToolboxItem(true)]
	public class nxFilePicker : nxBasePicker, InxFilePickerProperties, InxBasePickerproperties
	{
		public nxFilePicker()
			: base()
		{
			// Value is set before baseDirectory, and baseDirectory takes the process working
			// directory at the moment the picker is constructed, not when it drops down.
			this.Value = ".";
			this.baseDirectory = System.IO.Directory.GetCurrentDirectory();  
			this.searchPattern = "*";
			this.wildCard = "*.*";
		}

		[Category("WelroNix"), DefaultValue(".")]
		public string baseDirectory
		{
			get { return Me_baseDirectory; }
			set
			{
				if (value != this.baseDirectory)
				{
					Me_baseDirectory = value;
				}
			}
		}

		[Category("WelroNix"), DefaultValue(System.IO.SearchOption.TopDirectoryOnly)]
		public System.IO.SearchOption searchOption
		{
			get { return Me_searchOption; }
			set { if (value != this.Me_searchOption) this.Me_searchOption = value; }
		}

		[Category("WelroNix"), DefaultValue("*")]
		public string searchPattern
		{
			get { return Me_searchPattern; }
			set { if (value != this.Me_searchPattern) this.Me_searchPattern = value; }
		}
		[Category("WelroNix"), DefaultValue(-1)]
		public int SelectedIndex
		{
			// SelectedIndex is not stored here; it reads and writes the drop-down control, so
			// pickerControl must already exist.
			get { return this.pickerControl.SelectedIndex; }
			set { if (value != this.SelectedIndex) this.pickerControl.SelectedIndex = value; }
		}


    [Category("WelroNix"), DefaultValue(true)]
    public bool showSize
    {
      // The flag lives only in the drop-down's Size column visibility, so pickerControl must exist
      // before this getter is used.
      get { return (this.pickerControl as nxFilePickerControl).showSize; }
      set
      {
        if (value != this.showSize)
        {
          (this.pickerControl as nxFilePickerControl).showSize = value;
				  this.Invalidate();
        }
      }
    }

    [Category("WelroNix"), DefaultValue(true)]
	 public bool showType
    {
      get { return (this.pickerControl as nxFilePickerControl).showType; }
      set
      {
        if (value != this.showType)
        {
          (this.pickerControl as nxFilePickerControl).showType = value;
				  this.Invalidate();
        }
      }
    }




		[Category("WelroNix")]
		public string Value {
			// Value is kept as a style property with "" as default; the setter repaints only when
			// setValueStyleProperty reports a change.
			get { return this.getValueStyleProperty<string>(strValueProp, ""); }
			set
			{
				if (setValueStyleProperty(strValueProp, value))
				{
					this.Invalidate();
				}
			}
		}

		[Category("WelroNix")]
		public string wildCard
		{
			get { return Me_wildCard; }
			set { if (value != this.Me_wildCard) this.Me_wildCard = value; }
		}

		public override void Refresh() { if (this.pickerControl != null) (this.pickerControl as nxFilePickerControl).Refresh(); }
		/// <summary>
		/// Value is copied last on purpose: a changed Value makes the drop-down list its
		/// baseDirectory using wildCard and searchOption, so those must already be set.
		/// </summary>
		protected override void BeforeDrop()
		{
			(this.pickerControl as nxFilePickerControl).baseDirectory = this.baseDirectory;
			(this.pickerControl as nxFilePickerControl).searchPattern = this.searchPattern;
			(this.pickerControl as nxFilePickerControl).searchOption = this.searchOption;
			(this.pickerControl as nxFilePickerControl).wildCard = this.wildCard;
      (this.pickerControl as nxFilePickerControl).showSize = this.showSize;
      (this.pickerControl as nxFilePickerControl).showType = this.showType;
      (this.pickerControl as nxFilePickerControl).Value = this.Value;
		}

		protected override InxPickerControl CreatePickerControl()
		{
			// The picker passes itself as owner, along with its extra controls, so the drop-down
			// can attach to it.
			return new nxFilePickerControl(this, this.ExtraControls);
		}

		protected override void DropDownControl_Close(object sender, EventArgs e)
		{
			// The base close handling runs before the chosen path is read back.
			base.DropDownControl_Close(sender, e);
			// Picks up the drop-down's value unless it holds the placeholder text.
			if (this.pickerControl != null)
			{
				nxFilePickerControl filePickerControl = this.pickerControl as nxFilePickerControl;
				string tkn = filePickerControl != null ? filePickerControl.Value : "";
				// For example, a drop-down Value of "C:\data" replaces this.Value, while "", null
				// or the placeholder row's text leaves it unchanged.
				if (!string.IsNullOrEmpty(tkn) && tkn != "Select File Path") this.Value = tkn;
			}
		}
	}
}
