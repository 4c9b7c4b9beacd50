namespace WelroNix.NorsaLia {
    using System;
    using System.Collections;
    using System.ComponentModel;

  // The member bodies that nxFlagsEnumTypeConverter and its nested classes reach through
  // Module.Invoke. Each flag of the enumeration is shown as a bool sub-entry of the property.
  public partial class nxFlagsEnumTypeConverter
  {
    static nxFlagsEnumTypeConverter()
    {
      Module.Invoke.Register(1326, new ComparerHandler(p0 => new nxEnumValueComparer()));
      Module.Invoke.Register(1327, new GetPropertiesHandler(GetPropertiesBody));
      Module.Invoke.Register(1328, new GetPropertiesSupportedHandler((p0, context) => true));
      // A drop-down list could pick one flag only, so the flags are offered as sub-entries.
      Module.Invoke.Register(1329, new GetStandardValuesSupportedHandler((p0, context) => false));
    }

    private static PropertyDescriptorCollection GetPropertiesBody(nxFlagsEnumTypeConverter p0, ITypeDescriptorContext context, object value, Attribute[] attributes)
    {
      Type enumType = p0.EnumType;
      PropertyDescriptorCollection flags = new PropertyDescriptorCollection(null);
      foreach (string name in Enum.GetNames(enumType))
      {
        // A zero value (None) is no flag of its own: it is all flags cleared.
        if (ToBits(Enum.Parse(enumType, name)) != 0)
          flags.Add(new nxEnumPropertyDescriptor(enumType, name, context));
      }
      return flags;
    }

    private static ulong ToBits(object value)
    {
      return unchecked((ulong)Convert.ToInt64(value));
    }

    protected partial class nxEnumValueComparer
    {
      static nxEnumValueComparer()
      {
        Module.Invoke.Register(1337, new CompareHandler((p0, x, y) => Convert.ToInt64(x).CompareTo(Convert.ToInt64(y))));
      }
    }

    protected partial class nxEnumPropertyDescriptor
    {
      static nxEnumPropertyDescriptor()
      {
        Module.Invoke.Register(1330, new AttributesHandler(p0 => new AttributeCollection(RefreshPropertiesAttribute.Repaint)));
        Module.Invoke.Register(1331, new CanResetValueHandler((p0, component) => (bool)p0.GetValue(component) != p0.GetDefaultValue()));
        Module.Invoke.Register(1332, new GetValueHandler((p0, component) => (ToBits(component) & p0.Flag) == p0.Flag));
        Module.Invoke.Register(1333, new ResetValueHandler((p0, component) => p0.SetValue(component, p0.GetDefaultValue())));
        Module.Invoke.Register(1334, new SetValueHandler(SetValueBody));
        Module.Invoke.Register(1335, new ShouldSerializeValueHandler((p0, component) => (bool)p0.GetValue(component) != p0.GetDefaultValue()));
        Module.Invoke.Register(1336, new GetDefaultValueHandler(GetDefaultValueBody));
      }

      private ulong Flag
      {
        get { return ToBits(Enum.Parse(ComponentType, Name)); }
      }

      private static void SetValueBody(nxEnumPropertyDescriptor p0, object component, object value)
      {
        ulong bits = (bool)value ? ToBits(component) | p0.Flag : ToBits(component) & ~p0.Flag;
        object newValue = Enum.ToObject(p0.ComponentType, bits);
        // The flags value is the parent property's value: write it back through the parent.
        if (p0.FContext != null && p0.FContext.PropertyDescriptor != null)
        {
          p0.FContext.PropertyDescriptor.SetValue(p0.FContext.Instance, newValue);
          p0.FContext.OnComponentChanged();
        }
      }

      private static bool GetDefaultValueBody(nxEnumPropertyDescriptor p0)
      {
        DefaultValueAttribute defaultValue = p0.FContext?.PropertyDescriptor?.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
        if (defaultValue == null || defaultValue.Value == null)
          return false;
        return (ToBits(defaultValue.Value) & p0.Flag) == p0.Flag;
      }
    }
  }
}
