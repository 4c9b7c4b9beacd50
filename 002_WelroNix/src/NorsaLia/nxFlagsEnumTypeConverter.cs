/*
 * Lets a PropertyGrid edit an enum as a set of flags, through an EnumConverter subclass and two
 * nested helpers. The converter's Comparer, GetProperties, GetPropertiesSupported and
 * GetStandardValuesSupported overrides fetch a delegate from Module.Invoke by a numeric key, then
 * call it with the instance and the original arguments. The nested nxEnumValueComparer supplies
 * its IComparer.Compare the same way. nxEnumPropertyDescriptor is a bool-typed
 * SimplePropertyDescriptor that keeps the descriptor context it was built with, and all of its
 * overrides also route through fetched delegates. Every such call rethrows any exception
 * unchanged, so the results come from the delegates rather than from this code.
 */
namespace WelroNix.NorsaLia {
    using System;
    using System.Collections;
    using System.ComponentModel;

  /// <summary>
  /// A class for allowing multiple flags <c>[FlagsAttribute]</c> in <c>System.Enum</c>s
  /// in the <c>PropertyGrid</c>
  /// </summary>
  public partial class nxFlagsEnumTypeConverter : EnumConverter
  {
    /// <summary>
    /// Build a <c>nxEnumValueComparer</c>
    /// </summary>
    protected partial class nxEnumValueComparer : IComparer
    {
      /// <summary>
      /// Compare two objects
      /// </summary>
      /// <param name="x">first object to compare</param>
      /// <param name="y">second object to compare</param>
      /// <returns>-1 if x is less than y, 0 if x equals y, 1 if x is greater than y</returns>
      int IComparer.Compare(object x, object y)
      {    
           try{

            // Passes itself along with both operands, because the delegate's signature expects the
            // comparer instance as its first argument.
            return ((CompareHandler)(object)Module.Invoke.Invoke(1337))(this, x, y);
            }
            catch{
            throw;
            }

      }//IComparer

      #pragma warning disable 1591
      /// <summary>
      /// This delegate is internal, while every other handler delegate here is private.
      /// </summary>
      internal delegate int CompareHandler(nxFlagsEnumTypeConverter.nxEnumValueComparer p0, object x, object y);
      #pragma warning restore 1591
    }//nxEnumValueComparer

    /// <summary>
    /// Build a <c>nxEnumPropertyDescriptor</c>
    /// </summary>
    protected partial class nxEnumPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
    {
      /// <summary>
      /// incubator context
      /// </summary>
      private ITypeDescriptorContext FContext;
      /// <summary>
      /// attributes for this object
      /// </summary>
      public override AttributeCollection Attributes
      {
        get
        {
            try{

            // The instance is passed in, so the handler can read this descriptor's name and
            // component type.
            return ((AttributesHandler)(object)Module.Invoke.Invoke(1330))(this);
            }
            catch{
            throw;
            }
        }
      }

      /// <summary>
      /// <inheritdoc />
      /// </summary>
      public override bool CanResetValue(object component)
      {
        try{

            // Whether the grid can reset the value is decided by the delegate for the given
            // component.
            return ((CanResetValueHandler)(object)Module.Invoke.Invoke(1331))(this, component);
            }
            catch{
            throw;
            }

      }
      /// <summary>
      /// <inheritdoc />
      /// </summary>
      public override object GetValue(object component)
      {
        try{

            // The value is returned as an object, while the base constructor declares the property
            // type as bool.
            return ((GetValueHandler)(object)Module.Invoke.Invoke(1332))(this, component);
            }
            catch{
            throw;
            }

      }
      /// <summary>
      /// <inheritdoc />
      /// </summary>
      public override void ResetValue(object component)
      {
            try{

            ((ResetValueHandler)(object)Module.Invoke.Invoke(1333))(this, component);
            }
            catch{
            throw;
            }

      }
      /// <summary>
      /// <inheritdoc />
      /// </summary>
      public override void SetValue(object component, object value)
      {
        try{

            ((SetValueHandler)(object)Module.Invoke.Invoke(1334))(this, component, value);
            }
            catch{
            throw;
            }

      }
      /// <summary>
      /// <inheritdoc />
      /// </summary>
      public override bool ShouldSerializeValue(object component)
      {
            try{

            // The grid uses this answer to decide whether to persist the value, and here it comes
            // from the delegate.
            return ((ShouldSerializeValueHandler)(object)Module.Invoke.Invoke(1335))(this, component);
            }
            catch{
            throw;
            }

      }
      /// <summary>
      /// Get default value
      /// </summary>
      private bool GetDefaultValue()
      {
            try{

            // Private and not called anywhere in the code shown, so only a handler that receives
            // the instance can use it.
            return ((GetDefaultValueHandler)(object)Module.Invoke.Invoke(1336))(this);
            }
            catch{
            throw;
            }
      }

      /// <summary>
      /// Build a <c>nxEnumPropertyDescriptor</c>
      /// </summary>
      /// <param name="componentType">the type of component</param>
      /// <param name="name">the name of the <c>nxEnumPropertyDescriptor</c></param>
      /// <param name="context">incubator context</param>
      public nxEnumPropertyDescriptor(Type componentType, string name, ITypeDescriptorContext context)
        : base(componentType, name, typeof(bool))
      {
        // The context is stored so that it stays available on the instance after construction.
        FContext = context;
      }//nxEnumPropertyDescriptor

      #pragma warning disable 1591
      /// <summary>
      /// Each handler delegate takes the owning instance as p0, followed by the overridden member's
      /// own parameters.
      /// </summary>
      private delegate bool CanResetValueHandler(nxFlagsEnumTypeConverter.nxEnumPropertyDescriptor p0, object component);

      private delegate bool GetDefaultValueHandler(nxFlagsEnumTypeConverter.nxEnumPropertyDescriptor p0);

      private delegate object GetValueHandler(nxFlagsEnumTypeConverter.nxEnumPropertyDescriptor p0, object component);

      private delegate void ResetValueHandler(nxFlagsEnumTypeConverter.nxEnumPropertyDescriptor p0, object component);

      private delegate void SetValueHandler(nxFlagsEnumTypeConverter.nxEnumPropertyDescriptor p0, object component, object value);

      private delegate bool ShouldSerializeValueHandler(nxFlagsEnumTypeConverter.nxEnumPropertyDescriptor p0, object component);

      private delegate System.ComponentModel.AttributeCollection AttributesHandler(nxFlagsEnumTypeConverter.nxEnumPropertyDescriptor p0);
      #pragma warning restore 1591
    }//nxEnumPropertyDescriptor

    /// <summary>
    /// Build a <c>nxFlagsEnumTypeConverter</c>
    /// </summary>
    /// <param name="type">the type of Enum</param>
    public nxFlagsEnumTypeConverter(Type type)
      : base(type)
    {
    }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    protected override IComparer Comparer
    {
      get
      {
            try{

            // The comparer itself comes from the delegate, not from a constructor shown here.
            return ((ComparerHandler)(object)Module.Invoke.Invoke(1326))(this);
            }
            catch{
            throw;
            }
      }
    }//Comparer

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
    {
        try{

            // All four arguments are passed to the delegate unchanged.
            return ((GetPropertiesHandler)(object)Module.Invoke.Invoke(1327))(this, context, value, attributes);
            }
            catch{
            throw;
            }
    }//GetProperties
    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    {
        try{

            // If this returns false, the grid does not ask GetProperties for sub-properties.
            return ((GetPropertiesSupportedHandler)(object)Module.Invoke.Invoke(1328))(this, context);
            }
            catch{
            throw;
            }
    }//GetPropertiesSupported
    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
        try{

            // The answer comes from the delegate.
            return ((GetStandardValuesSupportedHandler)(object)Module.Invoke.Invoke(1329))(this, context);
            }
            catch{
            throw;
            }
    }//GetStandardValuesSupported

    #pragma warning disable 1591
    private delegate bool GetPropertiesSupportedHandler(nxFlagsEnumTypeConverter p0, ITypeDescriptorContext context);

    private delegate bool GetStandardValuesSupportedHandler(nxFlagsEnumTypeConverter p0, ITypeDescriptorContext context);

    /// <summary>
    /// This is the signature for the Comparer getter, which returns a System.Collections.IComparer.
    /// </summary>
    private delegate System.Collections.IComparer ComparerHandler(nxFlagsEnumTypeConverter p0);

    private delegate System.ComponentModel.PropertyDescriptorCollection GetPropertiesHandler(nxFlagsEnumTypeConverter p0, ITypeDescriptorContext context, object value, Attribute[] attributes);
    #pragma warning restore 1591
    
  }//nxFlagsEnumTypeConverter
}
