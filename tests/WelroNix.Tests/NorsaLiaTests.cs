using System.Drawing;
using WelroNix.NorsaLia;
using Xunit;

namespace WelroNix.Tests
{
    public class NorsaLiaTests
    {
        [Fact]
        public void HslTurnsAColourIntoHslAndBack()
        {
            Color orange = Color.FromArgb(255, 128, 0);
            nxHSL hsl = nxHSL.fromRGB(orange);
            Assert.Equal(30f, hsl.H, 0);
            Assert.Equal(1f, hsl.S, 2);
            Assert.Equal(0.5f, hsl.L, 2);
            Color back = hsl.ToRGB();
            Assert.Equal(orange.ToArgb(), back.ToArgb());
        }
    }
}
