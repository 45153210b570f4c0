/*
 * Gives the batch, request, response and response-list wrappers a constructor over their native
 * interface plus default members, and adds defaults to CBatchFactory, CFuncServices and
 * CSCOMMConfiguration. Each constructor hands its native pointer to the base constructor. The
 * methods return ScommHResult.EN_NOTIMPL after setting any out parameter to its default. The
 * properties and CreateInstance throw Unsupported.Error instead, so callers meet both a return
 * code and an exception. Every member is virtual, so derived classes can supply other behaviour.
 */
using System;
using System.Collections.Generic;
using Smapi.Batch;
using Smapi.Collections;
using Smapi.Config;
using Smapi.Ecus;
using Smapi.Errors;
using Smapi.FuncServices;
using Smapi.Hardware;
using Smapi.Hardware.VCIConfiguration;
using Smapi.Sops;
using Smapi.Types;
using Smapi.Utils;
namespace Smapi.Batch
{
    partial class CBatch
    {
        /// <summary>
        /// The native pointer goes straight to the base constructor; nothing else happens here.
        /// </summary>
        public unsafe CBatch(ICS_Batch* nativeInterface) : base(nativeInterface) { }
        /// <summary>
        /// None of the arguments is read, so a null request gives the same EN_NOTIMPL as any other.
        /// </summary>
        public virtual ScommHResult AppendRequest(ProtocolType protocolType, AddressType addressType, byte canAddress, byte[] request) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult AppendResponse(int index, byte canAddress, byte[] response, int resultCode) => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// request comes back as its default value together with EN_NOTIMPL, so callers should
        /// check the code before using it.
        /// </summary>
        public virtual ScommHResult GetRequest(int index, out ICRequest request) { request = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// Reading Size throws Unsupported.Error instead of returning a count.
        /// </summary>
        public virtual int Size => throw Unsupported.Error;
    }
    partial class CRequest
    {
        public unsafe CRequest(ICS_Request* nativeInterface) : base(nativeInterface) { }
        public virtual AddressType AddressType => throw Unsupported.Error;
        public virtual ProtocolType Protocol => throw Unsupported.Error;
        /// <summary>
        /// The index is not checked; every index gives EN_NOTIMPL and a default response.
        /// </summary>
        public virtual ScommHResult GetResponse(int index, out ICResponse response) { response = default; return ScommHResult.EN_NOTIMPL; }
        public virtual byte Address => throw Unsupported.Error;
        public virtual byte[] Request => throw Unsupported.Error;
        public virtual int Size => throw Unsupported.Error;
    }
    partial class CResponse
    {
        public unsafe CResponse(ICS_Response* nativeInterface) : base(nativeInterface) { }
        public virtual AddressType AddressType => throw Unsupported.Error;
        public virtual ProtocolType Protocol => throw Unsupported.Error;
        public virtual byte Address => throw Unsupported.Error;
        public virtual byte NegativeResponseCode => throw Unsupported.Error;
        public virtual byte[] Response => throw Unsupported.Error;
        public virtual int Result => throw Unsupported.Error;
        public virtual string What => throw Unsupported.Error;
    }
    partial class CResponses
    {
        public unsafe CResponses(ICS_Responses* nativeInterface) : base(nativeInterface) { }
        public virtual ScommHResult GetResponse(int index, out ICResponse response) { response = default; return ScommHResult.EN_NOTIMPL; }
        /// <summary>
        /// IsEmpty and Size both throw, so neither can bound a loop over GetResponse.
        /// </summary>
        public virtual bool IsEmpty => throw Unsupported.Error;
        public virtual int Size => throw Unsupported.Error;
    }
}
namespace Smapi
{
    partial class CBatchFactory
    {
        /// <summary>
        /// CreateInstance throws rather than returning null.
        /// </summary>
        public virtual ICBatch CreateInstance() => throw Unsupported.Error;
    }
}
namespace Smapi.FuncServices
{
    partial class CFuncServices
    {
        public virtual ScommHResult DisableNormalMessageTransmission() => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult EnableNormalMessageTransmission() => ScommHResult.EN_NOTIMPL;
        /// <summary>
        /// protocol, address and request are not read, and responses comes back as its default.
        /// </summary>
        public virtual ScommHResult GeneralRequest(ProtocolType protocol, Byte address, Byte[] request, out ICResponses responses) { responses = default; return ScommHResult.EN_NOTIMPL; }
        public virtual ScommHResult ReadConfirmedEmissionDTCs(out DtcArrayList dtcList) { dtcList = default; return ScommHResult.EN_NOTIMPL; }
    }
}
namespace Smapi.Config
{
    partial class CSCOMMConfiguration
    {
        /// <summary>
        /// The ref licenseContainer is left exactly as the caller passed it.
        /// </summary>
        public virtual ScommHResult GetLicenseContainer(ref ICSCOMMConfiguration.LicenseContainer licenseContainer) => ScommHResult.EN_NOTIMPL;
        public virtual ScommHResult SetLicenseContainer(ICSCOMMConfiguration.LicenseContainer licenseContainer) => ScommHResult.EN_NOTIMPL;
    }
}
