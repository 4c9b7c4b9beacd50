namespace nxControls
{
    using WelroNix;
    using System;
    using System.ComponentModel;

    // The wrappers that Form1_Load hands to the property grids of the list picker, the time picker
    // and the int and float boxes, and those the layout half hands to the guid and file pickers'
    // grids, shaped like the ones beside InitializeComponent.
    public partial class Form1
    {
        /// <summary>
        /// The list picker through the picker base wrapper; Value is the list picker's own, which
        /// also selects the item in its list.
        /// </summary>
        public class nxListBoxPickerDemoProperties : nxBasePickerDemoProperties
        {
            public nxListBoxPickerDemoProperties ()
            {
            }

            public nxListBoxPickerDemoProperties (nxListBoxPicker control) : base(control)
            {
            }

            public override object Value
            {
                get
                {
                    return ((nxListBoxPicker)this.nxControl).Value;
                }
                set
                {
                    ((nxListBoxPicker)this.nxControl).Value = value;
                }
            }
        }

        /// <summary>
        /// The time picker through the picker base wrapper; Value converts to and from the
        /// picker's TimeSpan.
        /// </summary>
        public class nxTimePickerDemoProperties : nxBasePickerDemoProperties
        {
            public nxTimePickerDemoProperties ()
            {
            }

            public nxTimePickerDemoProperties (nxTimePicker control) : base(control)
            {
            }

            public override object Value
            {
                get
                {
                    return ((nxTimePicker)this.nxControl).Value;
                }
                set
                {
                    ((nxTimePicker)this.nxControl).Value = (TimeSpan)value;
                }
            }
        }

        /// <summary>
        /// The guid picker through the picker base wrapper; Value is the picker's Guid.
        /// </summary>
        public class nxGuidPickerDemoProperties : nxBasePickerDemoProperties
        {
            public nxGuidPickerDemoProperties ()
            {
            }

            public nxGuidPickerDemoProperties (nxGuidPicker control) : base(control)
            {
            }

            public override object Value
            {
                get
                {
                    return ((nxGuidPicker)this.nxControl).Value;
                }
                set
                {
                    ((nxGuidPicker)this.nxControl).Value = (Guid)value;
                }
            }
        }

        /// <summary>
        /// The file picker through the picker base wrapper; Value is the file picker's own path.
        /// </summary>
        public class nxFilePickerDemoProperties : nxBasePickerDemoProperties
        {
            public nxFilePickerDemoProperties ()
            {
            }

            public nxFilePickerDemoProperties (nxFilePicker control) : base(control)
            {
            }

            public override object Value
            {
                get
                {
                    return ((nxFilePicker)this.nxControl).Value;
                }
                set
                {
                    ((nxFilePicker)this.nxControl).Value = (string)value;
                }
            }
        }

        /// <summary>
        /// Value and its range are passed straight to the box, which keeps Value inside the range.
        /// </summary>
        public class nxIntBoxDemoProperties
        {
            public nxIntBoxDemoProperties ()
            {
            }

            public nxIntBoxDemoProperties (nxIntBox control)
            {
                this.nxControl = control;
            }

            [Category("WelroNix")]
            public nxIntBox nxControl { get; private set; }

            public int Maximum
            {
                get
                {
                    return this.nxControl.Maximum;
                }
                set
                {
                    this.nxControl.Maximum = value;
                }
            }

            public int Minimum
            {
                get
                {
                    return this.nxControl.Minimum;
                }
                set
                {
                    this.nxControl.Minimum = value;
                }
            }

            public int Value
            {
                get
                {
                    return this.nxControl.Value;
                }
                set
                {
                    this.nxControl.Value = value;
                }
            }
        }

        /// <summary>
        /// Value and its range are passed straight to the box, which takes any Value and checks it
        /// against the range when it is validated.
        /// </summary>
        public class nxFloatBoxDemoProperties
        {
            public nxFloatBoxDemoProperties ()
            {
            }

            public nxFloatBoxDemoProperties (nxFloatBox control)
            {
                this.nxControl = control;
            }

            [Category("WelroNix")]
            public nxFloatBox nxControl { get; private set; }

            public double Maximum
            {
                get
                {
                    return this.nxControl.Maximum;
                }
                set
                {
                    this.nxControl.Maximum = value;
                }
            }

            public double Minimum
            {
                get
                {
                    return this.nxControl.Minimum;
                }
                set
                {
                    this.nxControl.Minimum = value;
                }
            }

            public double Value
            {
                get
                {
                    return this.nxControl.Value;
                }
                set
                {
                    this.nxControl.Value = value;
                }
            }
        }
    }
}
