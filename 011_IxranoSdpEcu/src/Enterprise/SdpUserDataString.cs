/*
 * Exposes string-typed user data by returning the value of the wrapped IcsUserData held by the
 * base SdpUserData.
 */
using Ixrano.Sdp.ScommWrapper;
using System;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    #region Specific SdpUserData
    public sealed class SdpUserDataString : SdpUserData
    {
        public SdpUserDataString(IcsUserData userData)
            : base(userData)
        {
        }

        public String Value { get { return UserData.Value; } }
    }
    #endregion
}
