using System;
using System.Collections.Generic;

/// <summary>
/// Hands out the member bodies that the program's classes reach through
/// <c>global::Module.Invoke.Invoke(index)</c>. Each such class is partial; its other half registers
/// its bodies under their indices from its static constructor, which runs before any of its members.
/// </summary>
internal static class Module
{
    internal static readonly Invoker Invoke = new Invoker();

    internal sealed class Invoker
    {
        private readonly Dictionary<int, Delegate> bodies = new Dictionary<int, Delegate>();

        /// <summary>
        /// The body registered under index, as a delegate of the caller's own nested type.
        /// </summary>
        public Delegate Invoke(int index)
        {
            lock (bodies)
            {
                if (bodies.TryGetValue(index, out Delegate body))
                    return body;
            }
            throw new MissingMethodException("No member body is registered under index " + index + ".");
        }

        internal void Register(int index, Delegate body)
        {
            lock (bodies)
                bodies[index] = body;
        }
    }
}
