using System;
using System.Reflection;

namespace WelroNix.Tests
{
    static class Ui
    {
        /// <summary>
        /// Calls a method of the target, public or not, declared on its class or on a base class:
        /// the tests raise mouse, key and paint handlers the way the framework does.
        /// </summary>
        public static void Raise(object target, string method, params object[] args)
        {
            Type t = target.GetType();
            MethodInfo m = null;
            while (m == null && t != null)
            {
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                t = t.BaseType;
            }
            m.Invoke(target, args);
        }

        /// <summary>
        /// The value of a private field of the target, such as a control a picker's drop-down holds.
        /// </summary>
        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }
    }
}
