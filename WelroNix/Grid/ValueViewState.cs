namespace WelroNix
{
    /// <summary>
    /// The value a view shows for its cell, as a number the view can change and hand back.
    /// </summary>
    public class ValueViewState
    {
        private double FValue;

        public ValueViewState(double value)
        {
            FValue = value;
        }

        public double Value
        {
            get { return FValue; }
            set { FValue = value; }
        }
    }
}
