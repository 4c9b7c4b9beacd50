/*
 * A user control that offers a line style and an orientation as Appearance properties for the
 * designer. Its accessors, its line-style change handler and its painting each cast the object
 * returned by Module.Invoke.Invoke to a private delegate type and call it with the control itself.
 * The constructor creates the nxLineStyle before any accessor can be used, and the orientation
 * field starts as Horizontal.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelroNix.NextCollection
{
  public class nxDivider: UserControl
  {
    private nxLineStyle _LineStyle;
    /// <summary>
    /// Starts as Horizontal, the same value as the DefaultValue attribute on Orientation. The
    /// designer leaves a property out of generated code when it equals that attribute's value, so
    /// the two have to agree for a reloaded form to keep its orientation.
    /// </summary>
    private nxOrientation _Orientation = nxOrientation.Horizontal ;
    public nxDivider()
    {
      // A new nxLineStyle is made per divider, so two dividers never start out sharing one style
      // object.
      _LineStyle = new nxLineStyle();
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
    Category("Appearance")]
    public nxLineStyle LineStyle
    {
      get 
      {
          try
          {
              // The cast to LineStyleGetter throws InvalidCastException if another delegate type
              // comes back. The catch rethrows the same exception with its stack trace, so callers
              // see failures unchanged.
              return( (nxDivider.LineStyleGetter)Module.Invoke.Invoke(85))(this) ;
          }
          catch
          {
              throw ;
          }
      }
      set 
      {
          try
          {
              ((nxDivider.LineStyleSetter)Module.Invoke.Invoke(86))(this, value) ;
          }
          catch
          {
              throw ;
          }
      }
    }

    [Category("Appearance"),
    DefaultValue(nxOrientation.Horizontal)]
    public nxOrientation Orientation
    {
      get 
      {
          try
          {
              return( (nxDivider.OrientationGetter)Module.Invoke.Invoke(87))(this) ;
          }
          catch
          {
              throw ;
          }
      }
      set 
      {
          try
          {
              ((nxDivider.OrientationSetter)Module.Invoke.Invoke(88))(this, value) ;
          }
          catch
          {
              throw ;
          }
      }
    }
    /// <summary>
    /// Its (object, EventArgs) signature matches EventHandler, so it can be attached to
    /// nxLineStyle.Change.
    /// </summary>
    protected void OnLineStyleChange(object sender, EventArgs e)
    {
        try
        {
            ((nxDivider.OnLineStyleChangeInvoker)Module.Invoke.Invoke(89))(this, sender, e) ;
        }
        catch
        {
            throw ;
        }
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
        try
        {
            ((nxDivider.OnPaintInvoker)Module.Invoke.Invoke(90))(this, e) ;
        }
        catch
        {
            throw ;
        }
    }
    private delegate void OnLineStyleChangeInvoker(nxDivider p0, object sender, EventArgs e) ;
    
    private delegate void OnPaintInvoker(nxDivider p0, System.Windows.Forms.PaintEventArgs e) ;
    
    private delegate nxLineStyle LineStyleGetter(nxDivider p0) ;
    
    private delegate nxOrientation OrientationGetter(nxDivider p0) ;
    
    private delegate void LineStyleSetter(nxDivider p0, nxLineStyle value) ;
    
    private delegate void OrientationSetter(nxDivider p0, nxOrientation value) ;
    }
}
