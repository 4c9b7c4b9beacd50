using System;
using System.Collections.ObjectModel;

namespace WelroNix
{
    /// <summary>
    /// Special nxToolButton Collection
    /// </summary>
    public class nxToolButtonCollection : Collection<nxToolButton>
    {
        /// <summary>
        /// The toolbar is kept so a change to any owned button can repaint it.
        /// </summary>
        InxToolbar FToolbar ;
        
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="toolbar">
        /// Toolbar owner
        /// </param>
        public nxToolButtonCollection ( InxToolbar toolbar)
        {
            FToolbar = toolbar;
        }
        
        /// <summary>
        /// Add new button into collection
        /// </summary>
        /// <param name="button">
        /// Tool button to be added
        /// </param>
        /// <returns>
        /// Index of the button in the collection
        /// </returns>
        public new int Add(nxToolButton button)
        {
            button.Changed += OnButtonChanged;
            base.Add (button);
            return Count - 1;
        }
        
        /// <summary>
        /// placeholder to capture any change of the owned button
        /// </summary>
        /// <param name="sender">
        /// Event Sender
        /// </param>
        /// <param name="e">
        /// Event Parameter
        /// </param>
        protected void OnButtonChanged ( object sender, EventArgs e )
        {
            // Only the changed button is repainted.
            FToolbar.InvalidateButton ( ( nxToolButton ) sender );
        }
    }
}
