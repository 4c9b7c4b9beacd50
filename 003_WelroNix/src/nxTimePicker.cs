/*
 * Holds a time of day behind a text box and a drop-down of bars. CreatePickerControl builds the
 * nxTimePickerControl. BeforeDrop sizes it and loads the kept time into it, and
 * DropDownControl_Close copies a confirmed time back through Value. Value's setter is the one path
 * that changes the time: it writes the drop-down, reads back what it kept, shows the drop-down's
 * timeText in the box and raises the value-changed notice only on a real change. ReadText feeds
 * typed text into the same setter.
 */
namespace WelroNix
{
    using WelroNix.NorsaLia;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;

    /// <summary>
    /// Drop-down time picker. Every property but Value forwards to BasePickerControl, the control
    /// built by CreatePickerControl. Getters read it directly and throw while it is null; setters
    /// skip the write. Value is the time picked, kept here while the drop-down's bars move.
    /// </summary>
    [ToolboxItem(true)]
    public class nxTimePicker : nxBasePicker, InxTimePickerProperties, InxBasePickerproperties
    {
        /// <summary>
        /// Value's setter does nothing while BasePickerControl is null, so this start time takes
        /// hold only if the drop-down already exists.
        /// </summary>
        public nxTimePicker()
        {
            Value = DateTime.Now.TimeOfDay;
        }

        /// <summary>
        /// The time kept between openings; written only in Value's setter.
        /// </summary>
        private TimeSpan FValue;

        /// <summary>
        /// The drop-down, made by CreatePickerControl when the picker is built.
        /// </summary>
        private nxTimePickerControl BasePickerControl
        {
            get { return PickerControl as nxTimePickerControl; }
        }

        /// <summary>
        /// Which clock parts the drop-down offers, as combinable flags; the type converter lets the
        /// designer edit them as flags.
        /// </summary>
        [Category("WelroNix"), DefaultValue(ClockParts.Hours | ClockParts.Minutes | ClockParts.Seconds), TypeConverter(typeof(nxFlagsEnumTypeConverter))]
        public ClockParts clockParts
        {
            get
            {
                try
                {
                    return BasePickerControl.clockParts;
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
                    if (BasePickerControl != null)
                    {
                        BasePickerControl.clockParts = value;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Passed straight to the drop-down; Both is the designer default.
        /// </summary>
        [Category("WelroNix"), DefaultValue(ClockTabs.Both)]
        public ClockTabs clockTabs
        {
            get
            {
                try
                {
                    return BasePickerControl.clockTabs;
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
                    if (BasePickerControl != null)
                    {
                        BasePickerControl.clockTabs = value;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Accepts 1 to 59; anything else throws ArgumentOutOfRangeException before the drop-down
        /// is touched. A valid value is dropped while there is no drop-down.
        /// </summary>
        [Category("WelroNix"), DefaultValue(1)]
        public int hourIncrement
        {
            get
            {
                try
                {
                    return BasePickerControl.hourIncrement;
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
                    if ((value >= 1) && (value < 60))
                    {
                        if (BasePickerControl != null)
                        {
                            BasePickerControl.hourIncrement = value;
                        }
                    }
                    else
                    {
                        if ((value < 1) || (value >= 60))
                        {
                            throw new ArgumentOutOfRangeException("HourIncrement");
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same 1-to-59 rule as hourIncrement.
        /// </summary>
        [Category("WelroNix"), DefaultValue(1)]
        public int minuteIncrement
        {
            get
            {
                try
                {
                    return BasePickerControl.minuteIncrement;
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
                    if ((value >= 1) && (value < 60))
                    {
                        if (BasePickerControl != null)
                        {
                            BasePickerControl.minuteIncrement = value;
                        }
                    }
                    else
                    {
                        if ((value < 1) || (value >= 60))
                        {
                            throw new ArgumentOutOfRangeException("MinuteIncrement");
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Same 1-to-59 rule as hourIncrement.
        /// </summary>
        [Category("WelroNix"), DefaultValue(1)]
        public int secondIncrement
        {
            get
            {
                try
                {
                    return BasePickerControl.secondIncrement;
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
                    if ((value >= 1) && (value < 60))
                    {
                        if (BasePickerControl != null)
                        {
                            BasePickerControl.secondIncrement = value;
                        }
                    }
                    else
                    {
                        if ((value < 1) || (value >= 60))
                        {
                            throw new ArgumentOutOfRangeException("SecondIncrement");
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Accepts 1 to 999, so a step stays under a second; 0 and 1000 both throw.
        /// </summary>
        [Category("WelroNix"), DefaultValue(1)]
        public int millisecondIncrement
        {
            get
            {
                try
                {
                    return BasePickerControl.millisecondIncrement;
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
                    if ((value >= 1) && (value < 1000))
                    {
                        if (BasePickerControl != null)
                        {
                            BasePickerControl.millisecondIncrement = value;
                        }
                    }
                    else
                    {
                        if ((value < 1) || (value >= 1000))
                        {
                            throw new ArgumentOutOfRangeException("MillisecondIncrement");
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Reading gives FValue, not the drop-down's bars, which may have moved since the last
        /// pick.
        /// </summary>
        [Category("WelroNix")]
        public TimeSpan Value
        {
            get
            {
                try
                {
                    return FValue;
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
                    // With no drop-down the whole set is ignored, and FValue and Text stay as they
                    // were.
                    if (BasePickerControl != null)
                    {
                        // The old time decides whether the notice fires.
                        TimeSpan old = FValue;
                        BasePickerControl.Value = value;
                        // Read back so that FValue holds what the drop-down kept rather than the
                        // raw argument.
                        FValue = BasePickerControl.Value;
                        // The box shows the time as the drop-down writes it.
                        this.Text = BasePickerControl.timeText;
                        // Setting the same time again rewrites Text but raises no notice.
                        if (FValue != old)
                        {
                            DoValueChanged();
                        }
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Repaints the box, then the drop-down when it exists.
        /// </summary>
        public override void Refresh()
        {
            try
            {
                base.Refresh();
                if (BasePickerControl != null)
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
        /// Gives the drop-down this box as owner, along with the extra drop-down controls.
        /// </summary>
        protected override InxPickerControl CreatePickerControl()
        {
            try
            {
                return new nxTimePickerControl(this, base.ExtraDropdownControls);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Places the drop-down 21 down at 210 by 127 before each opening. With the buttons on the
        /// left, Left is ButtonWidth × the number of extra controls + 4; for example, 17 × 1 + 4 =
        /// 21.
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
                this.DropDownControl.Width = 0xd2;
                this.DropDownControl.Height = 0x7f;
                // The drop-down opens on the time picked, whatever its bars showed when it closed.
                BasePickerControl.Value = FValue;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// A time typed into the box becomes the Value; a text that is no time of day leaves the old
        /// one: TryParse reads a lone number, or hours past 23, as days ("13" is 13.00:00:00), and a
        /// leading minus as a negative time ("-01:00:00").
        /// While the drop-down is open, its bars hold the time, not the box.
        /// </summary>
        protected override void ReadText()
        {
            TimeSpan t;
            // A retyped equal time skips the setter, so the text stays as typed instead of being
            // rewritten from timeText. For example, 08:30 typed while FValue is 08:30:00 sets
            // nothing.
            if (!DroppedDown && TimeSpan.TryParse(this.Text, out t) && t >= TimeSpan.Zero && t.Days == 0 && t != FValue) Value = t;
        }

        protected override void DropDownControl_Close(object sender, EventArgs e)
        {
            try
            {
                // A pick (OK, or Return in the box) sets Value and Text; Escape or the arrow button
                // leave the old time. Any other sender leaves both before the base close runs.
                nxTimePickerControl control = sender as nxTimePickerControl;
                if (control != null && (control.DialogResult == System.Windows.Forms.DialogResult.OK || control.ReasonOfClosing == nxClosingReason.Enter))
                {
                    // Going through Value writes the drop-down and updates Text, and raises the
                    // notice only when the time changes.
                    this.Value = control.Value;
                }
                // Runs for every sender and every closing reason, after any new time is in.
                base.DropDownControl_Close(sender, e);
            }
            catch
            {
                throw;
            }
        }
    }
}
