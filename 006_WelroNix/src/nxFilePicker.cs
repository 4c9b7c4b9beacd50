/*
 * A drop-down file picker that keeps its own copy of the browsing settings and hands them to a
 * nxFilePickerControl each time the list opens. CreatePickerControl builds that control, and
 * BeforeDrop pushes the settings into it. DropDownControl_Close pulls the chosen path back into
 * Value and raises the value-changed event, but only when the drop-down closed with OK. Value
 * itself is not pushed into the control before dropping.
 */
namespace WelroNix
{
	using System;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Security.Permissions;
	using System.Windows.Forms;
	using System.IO;
	using WelroNix.Properties;

	[ToolboxItem( true )]
	public class nxFilePicker : nxBasePicker, InxFilePickerProperties, InxBasePickerproperties
	{
		
		#region " Ctor's "

		public nxFilePicker()
		{
			// Defaults start from the process's current directory at construction time, with every
			// entry matched by the "*" pattern.
			Value = ".";
			baseDirectory = System.IO.Directory.GetCurrentDirectory();
			searchPattern = "*";
			wildCard = "*.*";
		}

		#endregion
		
		#region " InxFilePickerProperties "
		
		[Category( "WelroNix" )]
		[DefaultValue( "." )]
		public string baseDirectory { get; set; }
		
		[Category( "WelroNix" )]
		[DefaultValue( SearchOption.TopDirectoryOnly  )]
		public SearchOption searchOption { get; set; }
		
		[Category( "WelroNix" )]
		[DefaultValue( "*" )]
		public string searchPattern { get; set; }
		
		[Category( "WelroNix" )]
		[DefaultValue( -1  )]
		public int SelectedIndex { get; set; }
		
		[Category( "WelroNix" )]
		[DefaultValue( true )]
		public bool showSize { get; set; }
		
		[Category( "WelroNix" )]
		[DefaultValue( true )]
		public bool showType { get; set; }
		
		[Category( "WelroNix" )]
		public string Value { get; set; }
		
		[Category( "WelroNix" )]
		public string wildCard { get; set; }
		
		#endregion

		#region " Methods "
		public override void Refresh()
		{
			base.Refresh();
		}

		#endregion

		#region " Underlying Base Class Overrides "

		/// <summary>
		/// Runs before the list opens. Each cast assumes DropDownControl came from
		/// CreatePickerControl below; otherwise the cast yields null and the first assignment
		/// throws.
		/// </summary>
		protected override void BeforeDrop()
		{
			(this.DropDownControl as nxFilePickerControl ).baseDirectory = this.baseDirectory;
			(this.DropDownControl as nxFilePickerControl ).searchOption = this.searchOption;
			(this.DropDownControl as nxFilePickerControl ).searchPattern = this.searchPattern;
			(this.DropDownControl as nxFilePickerControl ).SelectedIndex = this.SelectedIndex;
			(this.DropDownControl as nxFilePickerControl ).showSize = this.showSize;
			(this.DropDownControl as nxFilePickerControl ).showType = this.showType;
			(this.DropDownControl as nxFilePickerControl ).wildCard = this.wildCard;
		}

		protected override InxPickerControl CreatePickerControl()
		{
			// The picker passes itself both as the owner and as the only extra control.
			return new nxFilePickerControl( this, new Control[]{ this } );
		}

		protected override void DropDownControl_Close(object sender, EventArgs e)
		{
			Debug.WriteLine( "nxFilePicker.DropDownControl_Close Rev.1" );
			// A drop-down closed any other way leaves Value untouched and raises no event.
			if ( this.DropDownControl.DialogResult == DialogResult.OK )
			{
				this.Value = ( this.DropDownControl as nxFilePickerControl ).Value;
				Debug.WriteLine( "nxFilePicker.DropDownControl_Close Rev.2" );
				OnValueChanged( EventArgs.Empty );
			}
		}

		#endregion
}
}
