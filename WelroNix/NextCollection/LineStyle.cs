namespace WelroNix.NextCollection
{
    /// <summary>
    /// One line of a BorderStyle, from (X1, Y1) to (X2, Y2).
    /// </summary>
    public class LineStyle
    {
        public LineStyle(int x1, int y1, int x2, int y2)
        {
            X1 = x1;
            Y1 = y1;
            X2 = x2;
            Y2 = y2;
        }

        public int X1 { get; set; }
        public int Y1 { get; set; }
        public int X2 { get; set; }
        public int Y2 { get; set; }
    }
}
