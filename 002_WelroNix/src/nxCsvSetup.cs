using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace WelroNix
{
    /// <summary>
    /// Reads and writes one delimited text record at a time, with configurable quote, value
    /// separator and line separator strings.
    /// </summary>
    public class nxCsvSetup
    {
        private bool fHeader;
        private bool fLevel;
        private string fQuote;
        private string fSeparator;
        private string fLineSeparator;

        public nxCsvSetup()
        {
            Quote = "\"";
            ValueSeparator = ";";
            LineSeparator = CrLf;
            Header = false;
            Level = false;
        }

        /// <summary>
        /// The parameterless constructor runs first, so Header and Level still start as false here.
        /// </summary>
        public nxCsvSetup(string Quote, string ValueSeparator, string LineSeparator)
            : this()
        {
            this.Quote = Quote;
            this.ValueSeparator = ValueSeparator;
            this.LineSeparator = LineSeparator;
        }

        public string Cr { get { return "\r"; } }
        public string CrLf { get { return "\r\n"; } }
        public bool Header { get { return fHeader; } set { fHeader = value; } }
        public bool Level { get { return fLevel; } set { fLevel = value; } }
        public string Lf { get { return "\n"; } }
        public string LineSeparator { get { return fLineSeparator; } set { fLineSeparator = value; } }
        public string Quote { get { return fQuote; } set { fQuote = value; } }
        public string Space { get { return " "; } }
        public string ValueSeparator { get { return fSeparator; } set { fSeparator = value; } }

        private char fDetailDelimiter;
        private bool fDoubledQuote = true;
        private bool fDoubledQuoteInside = true;
        private int fIndentation = 2;

        /// <summary>
        /// Marks a line that holds a child row. The spaces written before it, Indentation per
        /// level, give the row's depth. '\0' (the default) writes no detail marks.
        /// </summary>
        public char DetailDelimiter { get { return fDetailDelimiter; } set { fDetailDelimiter = value; } }
        /// <summary>
        /// A quote inside a value is written twice, and a doubled quote is read as one.
        /// </summary>
        public bool DoubledQuote { get { return fDoubledQuote; } set { fDoubledQuote = value; } }
        /// <summary>
        /// Quoted values may hold doubled quotes: after a quote, a second quote stays in the value.
        /// </summary>
        public bool DoubledQuoteInside { get { return fDoubledQuoteInside; } set { fDoubledQuoteInside = value; } }
        /// <summary>
        /// Spaces per level before the detail delimiter of a child row.
        /// </summary>
        public int Indentation { get { return fIndentation; } set { fIndentation = value; } }

        public List<string> DecodeCsvRecord(TextReader reader)
        {
            List<string> parts = new List<string>();
            var part = new StringBuilder();
            var quotePart = false;

            // Each pass peeks the next char and consumes it only at the top of the following pass,
            // so "last" is the char consumed one pass earlier and is -1 on the first pass.
            for (var last = -1; ; last = reader.Read())
            {
                var next = reader.Peek();
                if (next == -1)
                {
                    parts.Add(UnescapeValue(part.ToString()));
                    break;
                }
                // The record stops at the first char of LineSeparator; the separator is read, so
                // that the next call starts on the next record.
                if ((char)next == LineSeparator[0])
                {
                    if (quotePart == false)
                    {
                        parts.Add(UnescapeValue(part.ToString()));
                        for (var i = 0; i < LineSeparator.Length && reader.Peek() == LineSeparator[i]; i++)
                            reader.Read();
                        break;
                    }
                }

                var ch = ((char)next).ToString();
                if (ch == Quote)
                {
                    // A quote right after the quote that closed a quoted section is kept as a
                    // literal one and the section goes on, so two quotes in a row yield a single
                    // quote in the value.
                    if (((char)last).ToString() == Quote && !quotePart)
                    {
                        part = part.Append(ch);
                        quotePart = true;
                        continue;
                    }

                    if (quotePart == false)
                    {
                        quotePart = true;
                        continue;
                    }
                }

                // Values split here are added without UnescapeValue; only the last value of the
                // record goes through it.
                if (!quotePart && ch == ValueSeparator)
                {
                    parts.Add(part.ToString());
                    part = new StringBuilder();
                    continue;
                }

                // A quote while inside quotes ends the quoted section; the following chars still
                // go into the same value.
                if (quotePart && ch == Quote)
                {
                    quotePart = false;
                    continue;
                }

                part.Append(ch);
            }
            return parts;
        }

        /// <summary>
        /// Writes the values joined by ValueSeparator and ends with LineSeparator; parts must hold
        /// at least one item.
        /// </summary>
        public void EncodeCsvRecord(TextWriter writer, List<string> parts)
        {
            writer.Write(EscapeValue(parts[0]));
            for (var i = 1; i < parts.Count; i++)
                writer.Write(ValueSeparator + EscapeValue(parts[i]));
            writer.Write(LineSeparator);
        }

        public string EscapeValue(object obj)
        {
            var value = (obj ?? string.Empty).ToString();
            // Values holding a separator, a quote, or starting with "#" are wrapped in quotes with
            // each inner quote doubled, e.g. a"b with Quote " becomes "a""b".
            if (value.Contains(ValueSeparator) || value.Contains(LineSeparator) ||
                value.Contains(Quote) || value.StartsWith("#"))
                return Quote + new Regex(Quote).Replace(value, "$&$&") + Quote;

            return value;
        }

        public string UnescapeValue(string part)
        {
            // Strips one outer quote pair and collapses doubled double-quote chars, whatever Quote
            // is set to.
            if (part.StartsWith(Quote) && part.EndsWith(Quote) && part.Length >= 2)
                part = part.Substring(1, part.Length - 2).Replace("\"\"", "\"");

            return part;
        }
    }
}
