/*
 * Downloads a web page listing S&P 500 companies, pulls ticker symbols out of it into grid rows,
 * and fills the first rows' sparkline columns with a fixed two-quote sample. StockEntry parses one
 * comma-separated quote row, with the date reduced to a whole day count, and StockData holds one
 * symbol's quotes and looks them up by that day count. The two dictionaries are not touched by the
 * shown handlers, and button2 only changes the line style of a view the designer creates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using WelroNix;
using System.Globalization;

namespace StockDemo
{
    public partial class Form1 : Form
    {
        internal Dictionary<string, StockData> sp500hst = new Dictionary<string, StockData> { };
        internal Dictionary<string, StockData> symbols = new Dictionary<string, StockData> { };

        internal struct StockEntry
        {
            /// <summary>
            /// Fixed en-US number format, so prices parse with '.' as the decimal separator
            /// whatever the machine's culture is.
            /// </summary>
            static NumberFormatInfo nf = CultureInfo.GetCultureInfoByIetfLanguageTag("en-US").NumberFormat;
            //
            internal long Date;
            internal string Symbol;
            internal double Open;
            internal double High;
            internal double Low;
            internal double Close;
            internal int Volume;
            // 
            internal StockEntry(long Date, string Symbol)
            {
                this.Date = Date;
                this.Symbol = Symbol;
                // Zero prices and volume mark a date that has no quote; the StockData indexer
                // returns such entries.
                this.Open = this.High = this.Low = this.Close = this.Volume = 0;
            }
            //
            internal StockEntry(string line)
            {
                string[] fields = line.Split(new char[] { ',' });
                // date YYYYMMDD DateTime[].Ticks normalize to midnight, round to days
                Date = new DateTime(int.Parse(fields[0].Substring(0, 4)), int.Parse(fields[0].Substring(4, 2)), int.Parse(fields[0].Substring(6, 2))).Date.Ticks / 864000000000;
                Symbol = fields[1];
                Open = Double.Parse(fields[2], nf);
                High = Double.Parse(fields[3], nf);
                Low = Double.Parse(fields[4], nf);
                Close = Double.Parse(fields[5], nf);
                Volume = Int32.Parse(fields[6]);
            }
        }
        // data structure for a symbol's history entries
        //
        internal struct StockData
        {
            // constructor
            //
            internal StockData(bool init = true)
            {
                // Quotes is only created here; a default(StockData) leaves it null.
                Quotes = new List<StockEntry>();
            }
            // list or quotes
            //
            internal List<StockEntry> Quotes;
            // return a specific quote for a specific date
            internal StockEntry this[long Date]
            {
                get
                {
                    // Linear scan that returns the first quote with a matching day; if Quotes is
                    // empty and nothing matches, Quotes[0] throws.
                    foreach (var x in Quotes)
                        if (x.Date.Equals(Date))
                            return x;

                    // no quote for that date, return an empty quote
                    return new StockEntry(Date, Quotes[0].Symbol);
                }
            }
        }

        public Form1()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            var wc = new WebClient();
            var ls = new List<string>();
            // list of S&P500 stocks
            foreach (var l in wc.DownloadString(Properties.Settings.Default.ListAddress)
                .Split(new char[] { '\r', '\n' }))
            {
                // Only lines that contain this exact anchor prefix are taken as symbol lines;
                // every other line of the page is skipped.
                if (l.IndexOf("<a rel=\"nofollow\" class=\"external text\" href=\"http://www.nasdaq.com/symbol/") != -1)
                {
                    // Splitting on both '>' and '<' cuts the line into tag and text pieces, and
                    // piece 14 is taken as the symbol, so this depends on the line's fixed layout
                    // and throws if there are fewer pieces.
                    var symb = l.Split(new char[] { '>', '<' })[14].ToLower();
                    ls.Add(symb);
                    nextGrid1.Rows.Add(new Object[] { symb });
                 }
            }
            wc.Dispose();
            //
            NextGridEntry sparkval = new NextSparkLineValue(new QuoteEntry[] {
                        new QuoteEntry() { Open=100,High=120, Low=80, Close=90},
                        new QuoteEntry() { Open=90, High=140, Low=60, Close=120} });

            // Wraps the same sample value with an explicit 0 to 75 value range, so row 0 shows the
            // wrapped form and the other rows show the bare value.
            nxSparkLine mySpark = new nxSparkLine() { MinimumValue = 0, MaximumValue = 75, Entry = sparkval };

            // Only the first three added rows, where present, are filled. Columns 1 and 2 get
            // the same value instances.
            if (ls.Count > 0) nextGrid1.Rows[0].Cells[1].Value = mySpark;
            if (ls.Count > 1) nextGrid1.Rows[1].Cells[1].Value = sparkval;
            if (ls.Count > 2) nextGrid1.Rows[2].Cells[1].Value = sparkval;

            if (ls.Count > 0) nextGrid1.Rows[0].Cells[2].Value = mySpark;
            if (ls.Count > 1) nextGrid1.Rows[1].Cells[2].Value = sparkval;
            if (ls.Count > 2) nextGrid1.Rows[2].Cells[2].Value = sparkval;
        }

        private void button2_Click(object sender, EventArgs e)
        {

            nxListGridView1.GridLinesStyle = nxGridLinesStyle.Normal;
        }
    }
}
