/*
 * Watches the application's window messages for a mouse press, drag and release on one target
 * control and reports the drag as a gesture event. A button press on the target records the start
 * time and position. While a button is held, a move over the target that lies farther than the
 * hysteresis from the last kept point updates Finish and is added to the point list. A button
 * release on the target measures the duration and raises OnMouseGesture. PreFilterMessage runs
 * only for an instance added with Application.AddMessageFilter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.CompilerServices;

namespace WelroNix.NorsaLia
{
    public class nxMouseGestureRecognizer : Component,IMessageFilter
    {
        /// <summary>
        /// Start and end of a drag, in DateTime ticks.
        /// </summary>
        long FEndTime = 0L;
        double FHysteresis = 22.5;
        long FStartTime = 0L;
        Control FTargetControl = null;
        /// <summary>
        /// Cleared and seeded with the start point on each press.
        /// </summary>
        List<System.Drawing.Point> MouseCloud = new List<System.Drawing.Point>();
        System.ComponentModel.IContainer components = null;
        nxMouseGestureEventHandler OnMouseGestureEvent;
        public nxMouseGestureRecognizer()
        {
            TargetControl = null;
            Hysteresis = 22.5;
        }
        public nxMouseGestureRecognizer(Control Target)
            : this()
        {
            TargetControl = Target;
        }
        public nxMouseGestureRecognizer(Control target, double Hysteresis)
            : this(target)
        {
            this.Hysteresis = Hysteresis;
        }

        public event nxMouseGestureEventHandler OnMouseGesture
        {
            add { OnMouseGestureEvent += value; }
            remove { OnMouseGestureEvent -= value; }
        }

        /// <summary>
        /// The same value is the minimum step between kept points and, passed to the event args,
        /// the minimum drag length for a gesture other than None.
        /// </summary>
        [DefaultValue(22.5)]
        public double Hysteresis
        {
            get { return FHysteresis; }
            set { FHysteresis = value; }
        }

        public Control TargetControl
        {
            get { return FTargetControl; }
            set { FTargetControl = value; }
        }
        private System.Drawing.Point Finish
        {
            get;
            set;
        }
        private System.Drawing.Point Start
        {
            get;
            set;
        }
        /// <summary>
        /// Reading Control.Handle creates the window handle if it does not exist yet; with no
        /// target this is IntPtr.Zero.
        /// </summary>
        private IntPtr TargetHandle
        {
            get
            {
                if (TargetControl != null)
                    return TargetControl.Handle;
                else return IntPtr.Zero;
            }
        }
        public void DoMouseGesture(System.Drawing.Point Start, System.Drawing.Point Finish, double Hysteresis, long Duration)
        {
            nxMouseGestureEventArgs args = new nxMouseGestureEventArgs(Start, Finish, Hysteresis, Duration);
            // Copies the delegate to a local before the null check, so a handler removed between
            // the check and the call cannot cause a NullReferenceException.
            nxMouseGestureEventHandler handler = OnMouseGestureEvent;
            if (handler != null)
                handler(this, args);
        }
        public bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case Consts.WM_LBUTTONDOWN:
                case Consts.WM_RBUTTONDOWN:
                case Consts.WM_MBUTTONDOWN:
                    // Only presses on the target's own window start a recording; a child control
                    // has a different handle.
                    if (this.TargetHandle == m.HWnd)
                    {
                        //Start Recording
                        FStartTime = DateTime.Now.Ticks;
                        // Control.MousePosition is in screen coordinates and is read when the
                        // filter runs, not taken from the message.
                        Start = Control.MousePosition;
                        Finish = Start;
                        MouseCloud.Clear();
                        MouseCloud.Add(Start);
                    }
                    break;
                case Consts.WM_LBUTTONUP:
                case Consts.WM_RBUTTONUP:
                case Consts.WM_MBUTTONUP:
                    if (this.TargetHandle == m.HWnd)
                    {
                        //Stop Recording
                        FEndTime = DateTime.Now.Ticks;
                        Finish = Control.MousePosition;
                        // Ticks are 100 ns, so dividing by TicksPerMillisecond gives whole
                        // milliseconds: 2,500,000 ticks become 250 ms. Finish here is the pointer
                        // position at release, not the last point kept during the moves.
                        DoMouseGesture(Start, Finish, Hysteresis, (FEndTime - FStartTime) / TimeSpan.TicksPerMillisecond);
                    }
                    else return false;
                    break;
                case Consts.WM_MOUSEFIRST:
                    if (TargetHandle != m.HWnd)
                        return false;
                    // Moves count only while some mouse button is held.
                    if (Control.MouseButtons != MouseButtons.None)
                    {
                        //Get the current mouse location
                        System.Drawing.Point curr = Control.MousePosition;
                        //Calculate the distance
                        double distance = Math.Sqrt(Math.Pow((curr.Y - Finish.Y), 2) + Math.Pow((curr.X - Finish.X), 2));
                        // Distance is measured from the last kept point, not from the start. With
                        // hysteresis 22.5, a move of (20, 10), about 22.4, is dropped, while (20,
                        // 11), about 22.8, is kept.
                        if (distance > Hysteresis)
                        {
                            //Store the current location as previous
                            Finish = curr;
                            MouseCloud.Add(curr);
                        }
                    }
                    return false;
                default:
                    break;
            }
            // Every path returns false, so the filter never consumes a message and the control
            // still receives it.
            return false;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (null != components))
                components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
        }
    }
}
