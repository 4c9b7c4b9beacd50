namespace WelroNix
{
    /// <summary>
    /// The quotes of a stock as a spark line: the line goes through the open, high, low and close
    /// of each quote, one quote after the other.
    /// </summary>
    public class NextSparkLineValue : NextGridEntry
    {
        private readonly QuoteEntry[] FQuotes;

        public NextSparkLineValue(QuoteEntry[] quotes)
        {
            FQuotes = quotes;
        }

        public override double[] Values
        {
            get
            {
                double[] values = new double[4 * FQuotes.Length];
                for (int i = 0; i < FQuotes.Length; i++)
                {
                    values[4 * i] = FQuotes[i].Open;
                    values[4 * i + 1] = FQuotes[i].High;
                    values[4 * i + 2] = FQuotes[i].Low;
                    values[4 * i + 3] = FQuotes[i].Close;
                }
                return values;
            }
        }
    }
}
