namespace WelroNix
{
    /// <summary>
    /// A drop-down control that edits a value of type T.
    /// </summary>
    public interface IInxPickerControl<T>
    {
        T Value { get; set; }

        void Refresh();
    }
}
