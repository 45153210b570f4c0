/*
 * Wraps a pointer to a native ecu server as a managed IServer: both Marshal overloads build a
 * Server around the pointer, and NativePtr hands that pointer back as an IntPtr. The other
 * properties are plain stored values with no link to the native object.
 */
using System;

namespace Ixrano.Sdp.ECU.User
{
    public partial class Server : IServer
    {

        /// <summary>
        /// These flags are plain fields set from outside; the address is read when the native
        /// server is wrapped.
        /// </summary>
        private bool _hasFreezeFrames;
        private String _namePresentation;
        private bool _hasAnswered;
        private int _canAddress;
        private unsafe ecu.IServer* _nativeServer;

        /// <summary>
        /// Turns the address into a pointer with ToPointer and casts it, so callers holding only an
        /// IntPtr take the same path as the pointer overload.
        /// </summary>
        public unsafe static IServer Marshal(System.IntPtr server)
        {
            return new Server((ecu.IServer*)server.ToPointer());
        }

        public unsafe static IServer Marshal(ecu.IServer* server)
        {
            return new Server(server);
        }

        public virtual bool HasFreezeFrames
        {
            get
            {
                return _hasFreezeFrames;
            }
            set
            {
                _hasFreezeFrames = value;
            }
        }
        public virtual IntPtr NativePtr
        {
            get
            {
                unsafe
                {
                    // Wraps the stored pointer unchanged, so Marshal(NativePtr) builds a second
                    // Server over the same native object.
                    return new System.IntPtr(_nativeServer);
                }
            }
        }
        public virtual String NamePresentation
        {
            get
            {
                return this._namePresentation;
            }
            set
            {
                this._namePresentation = value;
            }
        }
        public virtual bool HasAnswered
        {
            get
            {
                return this._hasAnswered;
            }
            set
            {
                this._hasAnswered = value;
            }
        }
        public virtual int CanAddress
        {
            get
            {
                return this._canAddress;
            }
            set
            {
                this._canAddress = value;
            }
        }

    }
}
