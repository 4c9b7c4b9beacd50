namespace WelroNix
{
    /// <summary>
    /// A spark line over a fixed range: the values of Entry are drawn from MinimumValue at the
    /// bottom of the cell to MaximumValue at the top, instead of from their own lowest to highest
    /// value; a value outside the range is drawn at its edge.
    /// </summary>
    public class nxSparkLine
    {
        public double MinimumValue { get; set; }

        public double MaximumValue { get; set; }

        public NextGridEntry Entry { get; set; }
    }
}
