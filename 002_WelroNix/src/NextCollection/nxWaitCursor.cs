/*
 * Shows a busy cursor and disables the given controls for the span of a using block, then puts
 * both back on Dispose. Every constructor chains to the three-argument one, which, per mode,
 * records the old Cursor.Current or Application.UseWaitCursor value and each control's Enabled
 * state; Dispose restores from those records.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelroNix.NextCollection {
  public class nxWaitCursor : IDisposable {
    private bool fAppCursor;
    private Cursor fCursor;
    private nxCursorMode fMode;

    public nxWaitCursor()
      : this(Cursors.WaitCursor) {
    }

    public nxWaitCursor(Cursor cursor)
      : this(cursor, new Control[0]) {
    }

    public nxWaitCursor(params Control[] controls)
      : this(Cursors.WaitCursor, controls) {
    }

    public nxWaitCursor(Cursor cursor, params Control[] controls)
      : this(cursor, nxCursorMode.CurrentCursor, controls) {
    }

    /// <summary>
    /// Keeps each disabled control with its Enabled value from before, so EnableControls returns it
    /// to that value rather than forcing true.
    /// </summary>
    Dictionary<Control, bool> fEnabledState = new Dictionary<Control, bool>();
    /// <summary>
    /// A mode outside the two cases changes nothing and disables no control, and Dispose then
    /// restores nothing.
    /// </summary>
    public nxWaitCursor(Cursor cursor, nxCursorMode mode, params Control[] controls) { fMode = mode; switch (fMode) { case nxCursorMode.CurrentCursor: fCursor = Cursor.Current; Cursor.Current = cursor; DisableControls(controls); break; case nxCursorMode.UseWaitCursor: fAppCursor = Application.UseWaitCursor; Application.UseWaitCursor = true; DisableControls(controls); break; } }

    public nxWaitCursor(nxCursorMode mode, params Control[] controls)
      : this(Cursors.WaitCursor, mode, controls) {
    }

    public nxWaitCursor(nxCursorMode mode)
      : this(mode, new Control[0]) {
    }

    public void Dispose() {
      switch (fMode) {
        case nxCursorMode.CurrentCursor:
          Cursor.Current = fCursor;
          EnableControls();
          break;
        case nxCursorMode.UseWaitCursor:
          Application.UseWaitCursor = fAppCursor;
          EnableControls();
          break;
      }
    }

    /// <summary>
    /// A control passed twice makes Dictionary.Add throw ArgumentException, after the controls
    /// before it in the array are already disabled.
    /// </summary>
    void DisableControls(Control[] controls) { foreach (Control control in controls) { fEnabledState.Add(control, control.Enabled); control.Enabled = false; } }

    void EnableControls() { foreach (KeyValuePair<Control, bool> item in fEnabledState) item.Key.Enabled = item.Value; }
  }
}
