/*
 * Carries a validation message with an event; it starts empty unless a handler sets ValidatingMsg,
 * and nxNumericUpDown treats a message left empty as passing validation.
 */
using System;
using System.ComponentModel;

namespace WelroNix
{
    public class ValidatingFloatMsgArgs : EventArgs
    {
        private string fValidatingMsg;

        public ValidatingFloatMsgArgs()
        {
            this.fValidatingMsg = "";
        }
        public ValidatingFloatMsgArgs(string aValidatingMsg)
        {
            this.fValidatingMsg = aValidatingMsg;
        }

        [Category("WelroNix")]
        public string ValidatingMsg
        {
            get { return this.fValidatingMsg; }
            set { this.fValidatingMsg = value; }
        }
    }
}
