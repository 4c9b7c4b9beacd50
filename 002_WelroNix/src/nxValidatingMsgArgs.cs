using System;

namespace WelroNix
{
    /// <summary>
    /// Event's arguments for Validation event of any helper
    /// </summary>
    public class nxValidatingMsgArgs : EventArgs
    {
        bool fValidatingFailed;
        string fValidatingMsg;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public nxValidatingMsgArgs ( ) : this ( string.Empty ) { }
        
        /// <summary>
        /// Constructor with a validating message
        /// </summary>
        /// <param name="aValidatingMsg">
        /// Validating error message
        /// Validating failed property is set to
        /// </param>
        public nxValidatingMsgArgs ( string aValidatingMsg ) : this ( aValidatingMsg, !string.IsNullOrEmpty ( aValidatingMsg ) ) { }
        
        /// <summary>
        /// Constructor with validating false(true)
        /// </summary>
        /// <param name="aFailed">
        /// Has validating failed or not
        /// </param>
        public nxValidatingMsgArgs ( bool aFailed ) : this ( string.Empty, aFailed ) { }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aValidatingMsg">
        /// Error messgage of validation
        /// </param>
        /// <param name="aFailed">
        /// Has validating failed or not
        /// </param>
        public nxValidatingMsgArgs ( string aValidatingMsg, bool aFailed )
        {
            fValidatingMsg = aValidatingMsg;
            fValidatingFailed = aFailed;
        }
        
        /// <summary>
        /// Validation failed or not
        /// </summary>
        public bool ValidatingFailed
        {
            get { return fValidatingFailed; }
        }
        
        /// <summary>
        /// Validation error message
        /// </summary>
        public String ValidatingMsg
        {
            get { return fValidatingMsg; }
        }

        /// <summary>
        /// The message a handler gives back: null or empty when the value is accepted.
        /// </summary>
        public string Message
        {
            get { return fValidatingMsg; }
            set { fValidatingMsg = value; }
        }
    }
}
