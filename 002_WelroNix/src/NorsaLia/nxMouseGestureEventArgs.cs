/*
 * Describes one mouse drag from a start point to a finish point. It holds the vector between them,
 * that vector's angle in degrees (0 to the right, 90 up), its length, the duration and the speed.
 * Gesture turns angle and length into one of four directions, or None when the drag is shorter
 * than the hysteresis or has no direction.
 */
using System;
using System.Windows.Forms;

namespace WelroNix.NorsaLia
{
    public class nxMouseGestureEventArgs : EventArgs
    {
        public nxMouseGestureEventArgs()
        {

        }
        public nxMouseGestureEventArgs(System.Drawing.Point Start, System.Drawing.Point Finish, double Hysteresis, long Duration)
            : this()
        {
            this.Start = Start;
            this.Finish = Finish;
            //Calculate Delta as the vector from Start to Finish
            this.Delta = checked(new System.Drawing.Point(Finish.X - Start.X, Start.Y - Finish.Y));
            //The angle is calculated if Delta!=0
            Angle = Double.NaN;
            if (Delta.X != 0)
            {
                // Atan divided by π/180 gives -90 to 90 degrees. For Delta (-3, 3) it gives -45,
                // and the +180 below makes 135. A down-right drag such as (3, -3) also gives -45,
                // which the +360 turns into 315.
                Angle = Math.Atan((double)Delta.Y / (double)Delta.X) / 0.017453292519943295;

                if (Delta.X < 0)
                {
                    Angle = Angle + 180;
                }
                if (Angle < 0)
                {
                    Angle = Angle + 360;
                }
            }
            else
            {
                // A zero Delta leaves Angle as NaN, which Gesture reports as None.
                if (Delta.Y > 0)
                {
                    Angle = 90;
                }
                else if (Delta.Y < 0)
                {
                    Angle = 270;
                }
            }
            this.Hysteresis = Hysteresis;
            this.Duration = Duration;
        }
        public double Angle
        {
            get;
            private set;
        }
        public System.Drawing.Point Delta
        {
            get;
            private set;
        }
        public double Distance
        {
            get
            {
                return Math.Sqrt((double)Delta.X * (double)Delta.X + (double)Delta.Y * (double)Delta.Y);
            }
        }

        public long Duration
        {
            get;
            private set;
        }
        public System.Drawing.Point Finish
        {
            get;
            private set;
        }
        public nxMouseGestures Gesture
        {
            get
            {
                // Sectors are 90 degrees wide and centred on the axes: 44.9 is Right, 45 is Up,
                // and 315 up to 360 wraps back to Right.
                if (Double.IsNaN(Angle) || Distance < Hysteresis)
                    return nxMouseGestures.None;
                if (Angle >= 45 && Angle < 135)
                    return nxMouseGestures.Up;
                if (Angle >= 135 && Angle < 225)
                    return nxMouseGestures.Left;
                if (Angle >= 225 && Angle < 315)
                    return nxMouseGestures.Down;
                return nxMouseGestures.Right;
            }
        }

        public double Hysteresis
        {
            get;
            set;
        }

        public double Radians
        {
            get
            {
                // NaN when Angle is NaN.
                return Angle * 0.017453292519943295;
            }
        }

        public System.Drawing.Point Start
        {
            get;
            private set;
        }
        public double Velocity
        {
            get
            {
                if (Duration > 0)
                {
                    // Pixels per millisecond for the durations the recognizer passes.
                    return Distance / (double)Duration;
                }
                else
                    return Double.NaN;
            }
        }
    }
}
