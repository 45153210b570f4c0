using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Smapi.Utils;

namespace Smapi.Types
{
    /// <summary>
    /// Implementation to wrap native SCommApi IUserData interface.
    /// </summary>
    internal partial class CUserData : UserDataObjectBase, ICUserData
    {
        // References to delegates in .NET world must be kept alive while they're in use in the native world.
        // To do that you can simply declare and store a reference to a delegate object.
        //
        // Therefore storing the delegate in a variable, is a workaround for the garbage collector not knowing
        // about the reference to the delegate from native code.
        private delegate void ReleasedUserDataDelegate();
        /// <summary>
        /// Holds the delegate so the garbage collector keeps it alive while native code may call
        /// it.
        /// </summary>
        private ReleasedUserDataDelegate _releasedUserDataDelegate = null;


        /// <summary>
        /// Hook for additional handling when disposing.
        /// </summary>
        private void Dispose_OnInvoke([MarshalAs(UnmanagedType.U1)] bool disposing) 
        {
        }


        /// <summary>
        /// Hook for additional handling when finalizing.
        /// </summary>
        private void Finalize_OnInvoke() 
        {
        }


        /// <summary>
        /// Information about the UserData represented as a string.
        /// </summary>
        public override string ToString() 
        {
            StringBuilder _result;
            byte[] _rawData = null;


            _result = new StringBuilder();
            try
            {
                // Any property getter that throws aborts the whole header and falls to the outer
                // catch.
                object[] _parameters = {
                                        Name,
                                        Description,
                                        Unit,
                                        DataType,
                                        Value,
                                        Status
                                        };

                _result.AppendFormat("UserData :\tName\t\t: {0}\r\n\t\tDescription\t: {1}\r\n\t\tUnit\t\t: {2}\r\n\t\tType\t\t: {3}\r\n\t\tValue\t\t: {4}\r\n\t\tStatus\t\t: {5}\r\n", _parameters);

                string _type = this.DataType;
                // The branch is chosen by exact, case-sensitive match on the DataType text.
                if (_type  == "byte vector") 
                {
                    try {
                        _rawData = null;
                        GetRawData(out _rawData);

                        // A null array from GetRawData throws here and is caught below as "Error".
                        _result.AppendFormat("\t\tSize\t\t: {0}\r\n", _rawData.Length);

                        int _count = 0;
                        object[] args;
                        _result.AppendFormat("\t\tVect\t\t: ",new object[0]);
                        foreach (byte _uchar in _rawData)
                        {
                            // Shows at most 10 bytes, then " ..."; a 12-byte vector prints 10 hex
                            // values followed by " ...".
                            if (_count >= 10)
                            {
                                args = new object[]{};
                                _result.AppendFormat(" ...", args);
                                break;
                            }

                            _result.AppendFormat(" 0x{0:X2}", _uchar);
                            _count++;
                        }
                    }
                    catch (System.Exception ) 
                    {
                        _result.Append("\r\nError");
                    }
                }
                else if (_type == "IxranoState")
                {
                    ICIxranoState _state = GetStateInterface();
                    // This has no inner try, so a failure here is caught only by the outer
                    // handler.
                    _result.AppendFormat("\r\n{0}",_state.ToString());
                }
                else if (_type == "enum")
                {
                    ICEnum _enum = GetEnumInterface();

                    try 
                    {
                        _result.AppendFormat("\r\n{0}",_enum.ToString());
                    }
                    catch (System.Exception )
                    {
                        _result.Append("\r\nError");
                    }
                }
            } 
            catch (System.Exception e) 
            {
                System.Object _Result = e.Message;
                string _failed = MethodBase.GetCurrentMethod().Name + " failed: {0}";
                SmapiTracer.TraceOut(TraceLevel.Warning, _failed, _Result);
                // With exceptions on, a disposed object rethrows from ToString.
                AssertNotDisposed(e);
                _result.Append("\r\nError");
            }

            return _result.ToString();
        }


        /// <summary>
        /// Releases the user data object.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Dispose_OnInvoke(disposing);
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else 
            {
                try
                {
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
