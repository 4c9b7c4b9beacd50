/*
 * Puts a file chooser behind a text box. CreatePickerControl builds an nxFilePickerControl with
 * this box as its owner, and BeforeDrop places and sizes it each time it opens.
 * DropDownControl_Close takes the path picked there into Value and Text, then raises the
 * value-changed notice. Folder, pattern and column settings live only in the drop-down and are
 * reached through BasePickerControl, so they hold nothing until it exists. Value alone keeps a
 * copy here, FValue, which changes only when Value is set or a pick closes the list.
 */
namespace WelroNix
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Text-box side of the file picker. Each property but Value's reading forwards to the
    /// nxFilePickerControl made by CreatePickerControl. Getters throw while BasePickerControl is
    /// null; setters skip the write.
    /// </summary>
    [ToolboxItem(true)]
    public class nxFilePicker : nxBasePicker, InxFilePickerProperties, InxBasePickerproperties
    {
        /// <summary>
        /// Every assignment here goes through a setter that writes only when the drop-down already
        /// exists; if it does not, these start values are dropped. The drop-down keeps Value and
        /// wildCard in one field, so setting wildCard last leaves that field at *.* while FValue
        /// keeps what Value read back.
        /// </summary>
        public nxFilePicker()
        {
            this.Value = ".";
            // Taken from the process's working directory when the picker is made, so it depends on
            // where the program runs at that moment.
            this.baseDirectory = Directory.GetCurrentDirectory();
            this.searchPattern = "*";
            this.wildCard = "*.*";
        }

        /// <summary>
        /// The drop-down, made by CreatePickerControl when the picker is built.
        /// </summary>
        private nxFilePickerControl BasePickerControl
        {
            // Null whenever PickerControl is null or is not an nxFilePickerControl, since as gives
            // null rather than throwing.
            get { return PickerControl as nxFilePickerControl; }
        }

        /// <summary>
        /// The name of the file picked in the drop-down; setting it selects that file there.
        /// </summary>
        [Category("WelroNix"), DefaultValue("")]
        public string FileName
        {
            get { return this.BasePickerControl.FileName; }
            set
            {
                if (this.BasePickerControl != null)
                {
                    BasePickerControl.FileName = value;
                }
            }
        }

        /// <summary>
        /// The number, from 1, of the pattern in searchPattern whose files the drop-down lists.
        /// </summary>
        [Category("WelroNix"), DefaultValue(1)]
        public int FilterIndex
        {
            get { return this.BasePickerControl.FilterIndex; }
            set
            {
                if (this.BasePickerControl != null)
                {
                    BasePickerControl.FilterIndex = value;
                }
            }
        }

        /// <summary>
        /// The folder the drop-down lists. The drop-down stores it and, when its own
        /// BasePickerControl is set, reloads its tree from that folder.
        /// </summary>
        [Category("WelroNix"), DefaultValue(".")]
        public string baseDirectory
        {
            get
            {
                try
                {
                    return this.BasePickerControl.baseDirectory;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    if (this.BasePickerControl != null)
                    {
                        BasePickerControl.baseDirectory = value;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Chooses whether the drop-down lists only the top folder or every folder below it. A
        /// write passes it to the drop-down's tree and reloads from baseDirectory.
        /// </summary>
        [Category("WelroNix"), DefaultValue(SearchOption.TopDirectoryOnly)]
        public SearchOption searchOption
        {
            get
            {
                try
                {
                    return this.BasePickerControl.searchOption;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    if (this.BasePickerControl != null)
                    {
                        BasePickerControl.searchOption = value;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Pattern the drop-down's tree filters by; a write reloads the tree from baseDirectory
        /// with it.
        /// </summary>
        [DefaultValue("*"), Category("WelroNix")]
        public string searchPattern
        {
            get
            {
                try
                {
                    return this.BasePickerControl.searchPattern;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    if (this.BasePickerControl != null)
                    {
                        BasePickerControl.searchPattern = value;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Row index in the drop-down's grid; -1 is the designer default.
        /// </summary>
        [Category("WelroNix"), DefaultValue(-1)]
        public int SelectedIndex
        {
            get
            {
                try
                {
                    return this.BasePickerControl.SelectedIndex;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    if (this.BasePickerControl != null)
                    {
                        this.BasePickerControl.SelectedIndex = value;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Shows or hides the drop-down's Size column.
        /// </summary>
        [Category("WelroNix"), DefaultValue(true)]
        public bool showSize
        {
            get
            {
                try
                {
                    return this.BasePickerControl.showSize;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    if (this.BasePickerControl != null)
                    {
                        BasePickerControl.showSize = value;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Shows or hides the drop-down's Type column.
        /// </summary>
        [DefaultValue(true), Category("WelroNix")]
        public bool showType
        {
            get
            {
                try
                {
                    return BasePickerControl.showType;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    if (this.BasePickerControl != null)
                    {
                        BasePickerControl.showType = value;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The file last picked or set; moving in the open list leaves it until a pick.
        /// </summary>
        private string FValue;

        /// <summary>
        /// Reading gives FValue, not the drop-down's field, so it keeps the last pick even after
        /// wildCard rewrites that field. Setting it neither changes Text nor raises the
        /// value-changed notice; only a pick closing the list does both.
        /// </summary>
        [Category("WelroNix")]
        public string Value
        {
            get
            {
                try
                {
                    return this.FValue;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    if (this.BasePickerControl != null)
                    {
                        BasePickerControl.Value = value;
                        // Read back rather than storing value, so FValue matches whatever the
                        // drop-down kept.
                        this.FValue = BasePickerControl.Value;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The drop-down keeps this in the same field as its Value, so setting one there changes
        /// what the other returns.
        /// </summary>
        [Category("WelroNix")]
        public string wildCard
        {
            get
            {
                try
                {
                    return this.BasePickerControl.wildCard;
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    if (this.BasePickerControl != null)
                    {
                        BasePickerControl.wildCard = value;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Repaints this box first, then the drop-down when there is one.
        /// </summary>
        public override void Refresh()
        {
            try
            {
                base.Refresh();
                if (this.BasePickerControl != null)
                {
                    BasePickerControl.Refresh();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs before each opening and sets the drop-down 21 pixels down at a fixed 200 by 150.
        /// With the buttons on the left it moves right past them: a ButtonWidth of 17 and two extra
        /// controls give Left = 17 × 2 + 4 = 38. Otherwise Left is 4.
        /// </summary>
        protected override void BeforeDrop()
        {
            try
            {
                this.DropDownControl.Top = 0x15;
                if (base.ButtonsOnLeft)
                {
                    this.DropDownControl.Left = (base.ButtonWidth * base.ExtraDropdownControls.Length) + 4;
                }
                else
                {
                    this.DropDownControl.Left = 4;
                }
                this.DropDownControl.Width = 200;
                this.DropDownControl.Height = 150;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Passes this box as owner and hands on the extra drop-down controls. The drop-down's
        /// constructor gives both to DoInitBaseControl and brings itself to the front.
        /// </summary>
        protected override InxPickerControl CreatePickerControl()
        {
            try
            {
                return new nxFilePickerControl(this, base.ExtraDropdownControls);
            }
            catch
            {
                throw;
            }
        }

        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            try
            {
                // Only a file picker control sends its selection. A file picked in the drop-down
                // (not one left with Escape) is the new value: Value and Text take its path, the
                // drop-down's Value, before the base close runs.
                nxFilePickerControl control = sender as nxFilePickerControl;
                if (control != null)
                {
                    if (control.DialogResult == DialogResult.OK)
                    {
                        // The chained assignment puts the same path in FValue and Text. The notice
                        // fires on every OK close, even when the path is unchanged.
                        this.Text = this.FValue = control.Value;
                        DoValueChanged();
                    }
                }
                // The base close runs after Value is updated, and also for senders of other types
                // and for closes without OK.
                base.DropDownControl_Close(sender, e);
            }
            catch
            {
                throw;
            }
        }
    }
}
