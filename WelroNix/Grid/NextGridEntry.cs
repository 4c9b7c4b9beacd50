namespace WelroNix
{
    /// <summary>
    /// A value of a grid cell that stands for a row of numbers, which the cell's view draws (a
    /// spark line column draws them as its line).
    /// </summary>
    public abstract class NextGridEntry
    {
        /// <summary>
        /// The numbers, in the order they are drawn.
        /// </summary>
        public abstract double[] Values { get; }
    }
}
