namespace WelroNix
{
    /// <summary>
    /// The prices of a stock over one period: where it opened, its highest and lowest price, and
    /// where it closed.
    /// </summary>
    public class QuoteEntry
    {
        public double Open { get; set; }

        public double High { get; set; }

        public double Low { get; set; }

        public double Close { get; set; }
    }
}
