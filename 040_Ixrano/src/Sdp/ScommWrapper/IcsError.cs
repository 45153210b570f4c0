/*
 * Exposes error details held in private fields as read-only properties, alongside a pointer to a
 * native ICS_ErrorInfo structure.
 */
using System;
using System.Runtime.InteropServices;

namespace Ixrano.Sdp.ScommWrapper
{
    public partial class IcsError : IDisposable
    {  
        private unsafe ICS_ErrorInfo* _errorInfo;

        public int ErrorCode { get { return _errorCode; } }
        public string What { get { return _what; } }

        /// <summary>
        /// The unchecked cast reinterprets large values, so a stored group of 0x80000000 is
        /// returned as -2147483648.
        /// </summary>
        public int ErrorGroup { get { return (int)_errorGroup; } }

        public int ErrorAction { get { return (int)_errorAction; } }
        /// <summary>
        /// Returned as ValueType, so a caller must cast or unbox it to a concrete type.
        /// </summary>
        public ValueType NegativeResponse { get { return _negativeResponse; } }

        private string _what;
        private int _errorCode;
        private UInt32 _errorGroup;
        private UInt32 _errorAction;
        private ValueType _negativeResponse;

        private void ReleaseManagedResources()
        {
        }

        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool disposing)
        {
            if (disposing)
            {
                ReleaseManagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
