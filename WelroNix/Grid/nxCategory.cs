using System;

namespace WelroNix
{
    /// <summary>
    /// Property categories that the designer form shows; the bits combine.
    /// </summary>
    [Flags]
    public enum nxCategory
    {
        nxCellText = 0x1,
        nxCellImages = 0x2,
        nxCellAlign = 0x4,
        nxCellAppearance = 0x8,
        nxCellBehavior = 0x10,
        nxCellComponents = 0x20,
        nxCellProgress = 0x40,
        nxColumn = 0x80,
        nxColumnAppearance = 0x100,
        nxColumnBehavior = 0x200,
        nxColumnData = 0x400,
        nxColumnSlideAppearance = 0x800,
        nxColumnSlideBehavior = 0x1000,
        nxColumnSlideData = 0x2000
    }
}
