/*
 * Collects holders in a list and disposes each one in insertion order when the context is
 * disposed. Unmanaged memory allocated for a call therefore lasts exactly as long as the using
 * block around it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class marshal_context : IDisposable
    {
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        public marshal_context()
        {
        }

        private void Cleanup()
        {
            LinkedList<object>.Enumerator e = _clean_up_list.GetEnumerator();
            while (e.MoveNext())
            {
                // Entries that are not IDisposable are skipped.
                IDisposable d = e.Current as IDisposable;
                if (d != null)
                {
                    d.Dispose();
                }
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only explicit disposal runs cleanup; the non-disposing path does nothing.
            if (disposing)
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
