using System;
using System.ComponentModel;

namespace WelroNix
{
/// <summary>
/// Represents an item that belongs to a nxCollection
/// </summary>
[ToolboxItem(false)]
[DesignTimeVisible(false)]
public class nxCollectionItem<T, U> : IComponent, IDisposable
{
#region Fields
/// <summary>
/// Owner reference. Only this assembly can set it, through the internal setter.
/// </summary>
private nxCollection<T, U> collection;
private ISite site;
#endregion

#region Contructor
public nxCollectionItem()
{
}
#endregion

#region Properties
/// <summary>
/// Gets the collection that owns the item
/// </summary>
[Browsable(false)]
public nxCollection<T, U> Collection
{
get => collection;
// Internal so only collection code inside the assembly can move an item between owners.
internal set => collection = value;
}

/// <summary>
/// Gets or sets the site of the component
/// </summary>
[Browsable(false)]
public ISite Site
{
get => site;
set => site = value;
}
#endregion

#region Events
/// <summary>
/// Occurs when the item is disposed
/// </summary>
public event EventHandler Disposed;
#endregion

#region Implementation
/// <summary>
/// Raises the Disposed event
/// </summary>
public void Dispose()
{
// Dispose only raises the event and releases nothing. With no handlers the call does nothing, and
// each further call raises Disposed again.
Disposed?.Invoke(this, EventArgs.Empty);
}
#endregion
}
}
