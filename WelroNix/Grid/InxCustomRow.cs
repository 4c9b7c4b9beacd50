namespace WelroNix
{
    /// <summary>
    /// A row the tree view resizes with the mouse: it takes the height the drag reaches.
    /// </summary>
    public interface InxCustomRow
    {
        void SetResizing(int height);
    }
}
