// Stand-in for the native SCOMM library (the native object behind an ICS_*/sops.* pointer), not the product's code.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ScommNative
{
    /// <summary>
    /// Maps a "native pointer" of an opaque ICS_*/sops.* type to the simulation object behind it.
    /// The pointer is a GCHandle; one object always gets the same pointer until it is freed.
    /// </summary>
    public static unsafe class Objects
    {
        private static readonly Dictionary<object, IntPtr> _handles = new Dictionary<object, IntPtr>(new SameObject());

        public static T* New<T>(object target) where T : unmanaged
        {
            if (target == null)
                return null;
            lock (_handles)
            {
                IntPtr handle;
                if (!_handles.TryGetValue(target, out handle))
                {
                    handle = GCHandle.ToIntPtr(GCHandle.Alloc(target));
                    _handles.Add(target, handle);
                }
                return (T*)handle.ToPointer();
            }
        }

        public static object Get(void* pointer)
        {
            return pointer == null ? null : GCHandle.FromIntPtr(new IntPtr(pointer)).Target;
        }

        public static T Get<T>(void* pointer) where T : class
        {
            return Get(pointer) as T;
        }

        public static void Free(void* pointer)
        {
            if (pointer == null)
                return;
            lock (_handles)
            {
                GCHandle handle = GCHandle.FromIntPtr(new IntPtr(pointer));
                if (handle.Target != null)
                    _handles.Remove(handle.Target);
                handle.Free();
            }
        }

        private class SameObject : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return RuntimeHelpers.GetHashCode(obj); }
        }
    }
}
