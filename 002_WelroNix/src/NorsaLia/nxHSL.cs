/*
 * Stores a colour as hue, saturation and lightness floats and converts it back to an RGB Color.
 * Building from a Color takes GetHue (degrees) and GetSaturation and GetBrightness (both 0 to 1).
 * ToRGB rebuilds the colour with the chroma-and-sector method.
 */
namespace WelroNix.NorsaLia
{
    using System;
    using System.Drawing;

 
    public struct nxHSL
    {
        private float hue;
        private float lightness;
        private float saturation;

        public float H
        {
            get => this.hue;
            set => this.hue = value;
        }

        public float L
        {
            get => this.lightness;
            set => this.lightness = value;
        }

        public float S
        {
            get => this.saturation;
            set => this.saturation = value;
        }



       public nxHSL(float H, float S, float L)
            : this()
        {
            this.H = H;
            this.L = L;
            this.S = S;
        }

        public nxHSL(Color rgb)
       : this(rgb.GetHue(), rgb.GetSaturation(), rgb.GetBrightness()) { }

        public static nxHSL fromRGB(Color rgb)
        {
            return new nxHSL(rgb);
        }

        public Color ToRGB()
        {
            // This grey is always replaced before the method returns.
            Color c = Color.FromArgb(128, 128, 128);
            // Maps the hue onto a sector from 0 to 6; H=210 gives hp=3.5. A negative H gives a
            // negative hp, which matches no case below, so the result is grey at level m.
            float hp = (this.H % 360) / 60;
            // With L=0.5 and S=1, chroma is (1-0)*1=1.
            float chroma = (1 - Math.Abs(2 * this.L - 1)) * this.S;
            // For hp=3.5, hp%2 is 1.5, so x=1*(1-0.5)=0.5.
            float x = chroma * (1 - Math.Abs(hp % 2 - 1));
            float r1 = 0, g1 = 0, b1 = 0;
            // Floor(3.5) is 3, so case 3 sets r1=0, g1=0.5 and b1=1.
            switch ((int)Math.Floor(hp))
            {
                case 0: r1 = chroma; g1 = x; b1 = 0; break;
                case 1: r1 = x; g1 = chroma; b1 = 0; break;
                case 2: r1 = 0; g1 = chroma; b1 = x; break;
                case 3: r1 = 0; g1 = x; b1 = chroma; break;
                case 4: r1 = x; g1 = 0; b1 = chroma; break;
                case 5: r1 = chroma; g1 = 0; b1 = x; break;
            }
            // m=0.5-0.5=0, which raises all three channels to the target lightness.
            float m = this.L - chroma / 2;
            // 0.5*255=127.5, and Convert.ToInt32 rounds that half to even, giving 128, so the
            // result is (0,128,255). If S or L is outside 0 to 1, a channel can fall outside 0 to
            // 255, and FromArgb throws.
            c = Color.FromArgb(Convert.ToInt32((r1 + m) * 255), Convert.ToInt32((g1 + m) * 255), Convert.ToInt32((b1 + m) * 255));
            return c;
        }
    }

   
}
