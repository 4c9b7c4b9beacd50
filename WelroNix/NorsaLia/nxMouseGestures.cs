namespace WelroNix.NorsaLia
{
    /// <summary>
    /// The direction nxMouseGestureEventArgs.Gesture reads from a stroke. None is a stroke shorter
    /// than the hysteresis, or no stroke at all.
    /// </summary>
    public enum nxMouseGestures
    {
        None,
        Up,
        Left,
        Down,
        Right
    }
}
