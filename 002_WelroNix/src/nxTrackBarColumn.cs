using System;
using System.ComponentModel;
using System.Xml;

using Resources = WelroNix.Properties.Resources;

namespace WelroNix
{
    /// <summary>
    /// Extend that support trackBar
    /// </summary>
    [Description ( "TrackBar Column" )]
    public class nxTrackBarColumn : nxSideEditColumn
    {
        int FTrackHeight = 4;
        System.Drawing.Color FActiveColor = System.Drawing.SystemColors.Highlight;

        /// <summary>
        /// The colour of the track from its start to the thumb
        /// </summary>
        public System.Drawing.Color ActiveColor
        {
            get { return FActiveColor; }
            set { VisualElement.Paint ( delegate { FActiveColor = value; } ); }
        }
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public nxTrackBarColumn ( ) : base ()
        {
            // The field already defaults to 4; Maximum is set to 100 so the bar covers a 0..100
            // percent range.
            FTrackHeight = 4;
            Maximum = 100;
        }
        
        /// <summary>
        /// Track height in pixels
        /// </summary>
        [DefaultValue ( 4 )]
        public int TrackHeight
        {
            get
            {
                return FTrackHeight;
            }
            set
            {
                // The change and the repaint are done together inside Paint.
                VisualElement.Paint ( delegate {if ( FTrackHeight != value )
                           {
                               FTrackHeight = value;
                           }});
            }
        }

        /// <summary>
        /// Create View for this class
        /// </summary>
        /// <returns>
        /// InxColumnView instance
        /// </returns>
        public override InxColumnView CreateView ( )
        {
            // The view is created without a column, unlike the number column's view.
            return new nxTrackBarColumnView ( );
        }
        
        /// <summary>
        /// Get display text iva text before + percent + text after
        /// </summary>
        /// <param name="value">
        /// Value to convert into displaying text
        /// </param>
        /// <returns>
        /// String value of text to display
        /// </returns>
        public override string GetDisplayText(object value)
        {
            // zero for null
            if ( value == null )
                value = 0.0;

            // convert to double
            double D;

            // Trackbar is 0..100 (percent)
            if ( Format != "" )
                return Convert.ToDouble ( value ).ToString(Format);

            try
            {
                // A value that is not a double is converted, and Convert can still throw here.
                D = (double)value;
            }
            catch ( Exception )
            {
                D = Convert.ToDouble ( value );
            }

            // non float were stored as percentage / maximum percent
            // So Convert it back
            if (Maximum > 0
                && ((Minimum >= 0 && D <= Maximum  && D >= Minimum) 
                    || D > Minimum + (Maximum - Minimum)
                       || D < Maximum + (Minimum - Maximum)) 
                // add tolerance for check float
                && Math.Abs (D - Math.Round ( D ))  > 3*Double.Epsilon)
                D = 100 * (D - Minimum) / (Maximum - Minimum);
            
            // This trimming follows nxNumberColumn.GetDisplayText, searching after TextBefore,
            // except that i already points past the separator and becomes 0 when none is found.
            string S = TextBefore;

            // decimals
            if ( Decimals >= 0 )
            {
                S += D.ToString ( "F" + Decimals.ToString () );
                if (HideTrailingZeros == true){
                    int i = S.IndexOf(DecimalSeparator, (TextBefore ?? "").Length)+1;
                    
                    // if no decimal separator then skip
                    if ( i > 0 )
                    {
                        //Hide from the end that is '0'
                        int hideCnt = 0;
                        while (i < S.Length 
                               && S[S.Length - 1 - hideCnt] == '0') 
                            hideCnt ++;
                        
                        if ( hideCnt > 0)
                        {
                            // Replace Decimal separator
                        	if (hideCnt == Decimals)
                        		// When no decimals were left, hide it!
                            	S = S.Substring(0, S.Length-hideCnt-1); 
                            else
                            	// else, keep the remaining decimals
                            	S = S.Substring(0, S.Length-hideCnt);
                        }
                    }
                }
            }
            else
            {
                if ( D >= 0 )
                    S += D.ToString ();
                else
                    S += (-D).ToString ();
            }

            // The "%" is always added, before TextAfter.
            S += "%" + TextAfter;

            return S;
        }
        
        /// <summary>
        /// Read xml as attribute
        /// </summary>
        /// <param name="reader">
        /// Xml reader to read from
        /// </param>
        public override void ReadXmlAsAttribute(XmlReader reader)
        {
            base.ReadXmlAsAttribute ( reader);
            FTrackHeight = Convert.ToInt32 ( reader.GetAttribute ( "TrackHeight") );
        }
        
        /// <summary>
        /// Read as Xml as element
        /// </summary>
        /// <param name="reader">
        /// Xml reader to read from
        /// </param>
        public override void ReadXmlAsElement(XmlReader reader)
        {
            base.ReadXmlAsElement ( reader);
            FTrackHeight = reader.ReadElementContentAsInt ();
        }
        
        /// <summary>
        /// Write Xml as attribute
        /// </summary>
        /// <param name="writer">
        /// Xml writer to write to
        /// </param>
        public override void WriteXmlAsAttribute(XmlWriter writer)
        {
            base.WriteXmlAsAttribute ( writer);
            writer.WriteAttributeString ( "TrackHeight", FTrackHeight.ToString ());
        }
        
        /// <summary>
        /// Write Xml as element
        /// </summary>
        /// <param name="writer">
        /// Xml writer to write to
        /// </param>
        public override void WriteXmlAsElement(XmlWriter writer)
        {
            base.WriteXmlAsElement ( writer);
            writer.WriteElementString ( "TrackHeight", FTrackHeight.ToString ());
        }
    }
}
