using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace WelroNix
{
	/// <summary>
	/// Represents footer of the column..
	/// </summary>
	[TypeConverter(typeof(FooterTypeConverter ))]
	public class nxColumnFooter : nxColumnPart , IXmlSerializable
	{
		private string fExpression;
		private int FDecimals = 2;
		private nxFormulaKind fFormulaKind = nxFormulaKind.None;
		private object fFormulaValue = 0	;
		private string fTextAfter="";
		private string fTextBefore="";

		/// <summary>
		/// Initializes a new instance of a nxColumnFooter object.
		/// </summary>
		public nxColumnFooter() : base()
		{
			// Footers default to the window background, unlike headers.
			BackColor = SystemColors.Window;
		}

		/// <summary>
		/// Gets or sets the number of decimals to display the number.
		/// </summary>
		/// <value>An Integer.</value>
		/// <remarks>The value is not checked. You should specify a non negative value.</remarks>
		[ Category("Presentation")]
		[ DefaultValue( 2 ) ]
		public int Decimals
		{
			get { return FDecimals; }
			set { FDecimals = value; Change( nxColumnArea.Footer ); }
		}

		/// <summary>
		/// Gets or sets the Footer suffix text.
		/// </summary>
		[DefaultValue("")]
		public string TextAfter
		{
			get {return  fTextAfter; }
			set {fTextAfter = value; Change(nxColumnArea.Footer);}
		}

		/// <summary>
		/// Gets or sets the Footer prefix text.
		/// </summary>
		[DefaultValue("")]
		public string TextBefore
		{
			get {return  fTextBefore; }
			set {fTextBefore = value; Change(nxColumnArea.Footer);}
		}

		/// <summary>
		/// Gets or sets the expression.
		/// </summary>
		[DefaultValue(null)]
		[Description("Specify complex formula. FormulaKind must be set to Complex")]
		public string Expression
		{
			get {return  fExpression; }
			set {fExpression = value;Change(nxColumnArea.Footer);}
		}

		/// <summary>
		/// Represents nxFormulaKind to calculate footer.
		/// </summary>
		[DefaultValue(nxFormulaKind.None)]
		public nxFormulaKind FormulaKind
		{
			get { return fFormulaKind; }
			set { fFormulaKind = value; Change(nxColumnArea.Footer); }
		}

		/// <summary>
		/// Gets nxColumnFooter associated text that is displayed in the footer. 
		/// </summary>
		/// <value>A String represents the text that is displayed in the footer.</value>
		public string FormulaText
		{
			get 
			{
				string Decimal;
				string Integer;
				// Without a grid or formula the footer shows its plain text.
				if (Column == null || Column.Grid == null || FormulaKind == nxFormulaKind.None)
					return Text;
				// Non-empty Text always overrides the computed value.
				if ( ! string.IsNullOrEmpty( Text ))
					return Text;

				if (( Expression != null ) && ( Expression.Length > 0 ))
					if (!TextBefore.EndsWith(" "))
						Integer = TextBefore + " " +this.FormulaValue.ToString(); 
					else
						Integer = TextBefore + this.FormulaValue.ToString();
				else
					Integer = this.FormulaValue.ToString();

				// Floating and decimal values are formatted invariantly with Decimals places; 12.5
				// with 2 decimals gives "12.50".
				if ((FormulaValue.GetType() == typeof( System.Double ) ) || (FormulaValue.GetType() == typeof( System.Single) ) 
					||(FormulaValue.GetType() == typeof(System.Decimal) ) )
					Decimal = Convert.ToDecimal(FormulaValue).ToString(
						"F" + FDecimals.ToString(), System.Globalization.CultureInfo.InvariantCulture);
				else
					Decimal = Integer;
				// A ".00" tail is dropped, so 7.00 shows as "7"; other decimal counts are left as
				// formatted.
				if (Decimal.EndsWith(".00"))
					Decimal = Decimal.Substring(0,Decimal.Length-3);
				
				string result = "";
				// A zero result shows only the suffix, so an empty total prints just TextAfter.
				if (Decimal != "0")
					result = Decimal;

				if (result != "")
					result += " ";

				result += TextAfter;
				return result;
			}
		}

		/// <summary>
		/// Gets or sets the result of FormulaKind calculation.
		/// </summary>
		///<value> A value that represent current CalculateFooter() calculated value.</value>
		[DefaultValue( 0 ) ]
		[Description("Represent formula value after CalculateFooter() is called")]
		public object FormulaValue 
		{
			get { return fFormulaValue; }
			set { fFormulaValue = value; }
		}

		/// <summary>
		/// Works out FormulaValue from the column's cells in the rows the grid shows, as
		/// FormulaKind says; Expression and Custom keep the value they were given.
		/// </summary>
		public void CalculateFooter()
		{
			if (Column == null || Column.Grid == null)
				return;
			double sum = 0, max = double.MinValue, min = double.MaxValue;
			int count = 0, numbers = 0;
			System.Collections.Generic.List<object> distinct = new System.Collections.Generic.List<object>();
			for (int i = 0; i < Column.Grid.Data.NodeCount; i++)
			{
				nxGridCell cell = Column.Grid.Data[Column.Index, i];
				if (!Column.Grid.Data[i].Shown || cell == null || cell.Value == null)
					continue;
				count++;
				if (!distinct.Contains(cell.Value))
					distinct.Add(cell.Value);
				if (cell.Value is double || cell.Value is float || cell.Value is decimal || cell.Value is int || cell.Value is long)
				{
					double value = Convert.ToDouble(cell.Value);
					sum += value;
					max = Math.Max(max, value);
					min = Math.Min(min, value);
					numbers++;
				}
			}
			switch (FormulaKind)
			{
				case nxFormulaKind.Sum: FormulaValue = sum; break;
				case nxFormulaKind.Average: FormulaValue = numbers > 0 ? sum / numbers : 0.0; break;
				case nxFormulaKind.Count: FormulaValue = count; break;
				case nxFormulaKind.Distinct: FormulaValue = distinct.Count; break;
				case nxFormulaKind.Maximum: FormulaValue = numbers > 0 ? max : 0.0; break;
				case nxFormulaKind.Minimum: FormulaValue = numbers > 0 ? min : 0.0; break;
			}
		}

		/// <summary>
		/// Returns null
		/// </summary>
		/// <returns>Always returns null.</returns>
		public override XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads XML, generated by WriteXml method.
		/// </summary>
		/// <param name="reader">A XmlReader stream from which the object is constructed.</param>
		public override void ReadXml( XmlReader reader)
		{
			base.ReadXml( reader );
			bool empty = reader.IsEmptyElement;

			// A missing FormulaKind attribute throws here, since XmlConvert rejects null.
			fFormulaKind = (nxFormulaKind) XmlConvert.ToInt32( reader.GetAttribute ("FormulaKind"));
			if (  reader.GetAttribute("Decimals") != null )
			{
				Decimals = XmlConvert.ToInt32(reader.GetAttribute("Decimals"));
			}
			if (  reader.GetAttribute("TextBefore") != null ) 
			{
				TextBefore = reader.GetAttribute("TextBefore");
			}

			if (  reader.GetAttribute("TextAfter") != null ) 
			{
				TextAfter = reader.GetAttribute("TextAfter");
			}
			// All attributes must be read before Read moves off the footer element; an empty
			// element is then wholly read.
			reader.Read();
			if (!empty)
			{
				// Unknown child elements are skipped, so only Expression is restored from the
				// body.
				while (reader.NodeType != XmlNodeType.EndElement ) 
				{
					if ( reader.Name == "Expression" )
					{
						Expression = reader.ReadElementString();
					}
					else
						reader.Skip();
				}
				reader.ReadEndElement();
			}
		}


		/// <summary>
		/// Converts the ColumnFooter object to XML representation.
		/// </summary>
		/// <param name="writer">A XmlWriter stream to which the object is serialized.</param>
		public override void WriteXml( XmlWriter writer)
		{
			// Attributes must be written before base.WriteXml emits child elements, or the writer
			// will fail.
			WriteHelper.WriteAttributeString( writer , "FormulaKind" , XmlConvert.ToString((int)FormulaKind ));
			if ( Decimals != 2 )
			{
				writer.WriteAttributeString("Decimals" , XmlConvert.ToString( Decimals )  );
			}
			if ( TextBefore  != "" )
			{
				writer.WriteAttributeString("TextBefore" , TextBefore )  ;
			}
			if ( TextAfter  != "" )
			{
				writer.WriteAttributeString("TextAfter" , TextAfter )  ;
			}
			base. WriteXml(writer);

			if ( !(string.IsNullOrEmpty(Expression))) 
			{
				writer.WriteElementString("Expression" , Expression )  ;
			}
		}
	}
}
