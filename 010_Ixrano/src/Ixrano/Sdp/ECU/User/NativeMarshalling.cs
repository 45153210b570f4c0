/*
 * Builds managed IOService, DTC and SpecificService objects from native pointers, reading each
 * field by name through Module1's text and number getters. IOService and DTC copy their field
 * values once, when they are marshalled. DTC and SpecificService also keep the native pointer, and
 * SpecificService's private setters write back to the native object by field name.
 */
using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.ECU.User
{
    public partial class IOService
    {
        /// <summary>
        /// A managed copy of the native IO service, read through its interface.
        /// </summary>
        public static unsafe IIOService Marshal(ecu.IIOService* s)
        {
            // The IO is built first because the IOService constructor takes it, and its fields are
            // read with the "IO." prefix.
            IO io = new IO(Module1.GetIOServiceText(s, "IO.Name"), Module1.GetIOServiceText(s, "IO.ScommId"),
                Module1.GetIOServiceText(s, "IO.NamePresentation"), Module1.GetIOServiceText(s, "IO.Type"),
                Module1.GetIOServiceText(s, "IO.PhysicalQuantity"));
            // Number fields come back as numbers. HasTimeLimit and ShowLogging are true for any
            // nonzero value, and ValueType is cast straight to IOServiceType.
            return new IOService(Module1.GetIOServiceText(s, "Name"), Module1.GetIOServiceText(s, "NamePresentation"),
                Module1.GetIOServiceText(s, "SpecificPresenter"), Module1.GetIOServiceText(s, "Description"),
                Module1.GetIOServiceText(s, "IOCommandID"), Module1.GetIOServiceNumber(s, "HasTimeLimit") != 0,
                Module1.GetIOServiceNumber(s, "TimeLimit"), Module1.GetIOServiceNumber(s, "Min"),
                Module1.GetIOServiceNumber(s, "Max"), Module1.GetIOServiceNumber(s, "MinRecommended"),
                Module1.GetIOServiceNumber(s, "MaxRecommended"), Module1.GetIOServiceNumber(s, "Resolution"),
                Module1.GetIOServiceNumber(s, "ShowLogging") != 0, io, null, null,
                (IOServiceType)Module1.GetIOServiceNumber(s, "ValueType"));
        }
    }

    public partial class DTC
    {
        /// <summary>
        /// A managed copy of the native DTC, read through its interface; it keeps the pointer.
        /// </summary>
        public static unsafe IDTC Marshal(ecu.IDtc* d)
        {
            // ID and OccurCount are narrowed to int. GetDtcTime with false and with true gives two
            // times as DateTime binary values, which FromBinary decodes. d is passed last, so the
            // DTC keeps its native pointer.
            return new DTC((int)Module1.GetDtcNumber(d, "ID"), (int)Module1.GetDtcNumber(d, "OccurCount"),
                Module1.GetDtcText(d, "UniqueIdentity"), Module1.GetDtcText(d, "IdentityAsDecimal"),
                Module1.GetDtcText(d, "IdentityAsHex"), Module1.GetDtcText(d, "Heading"),
                Module1.GetDtcText(d, "Description"), Module1.GetDtcText(d, "FaultDescription"),
                Module1.GetDtcText(d, "Cause"), Module1.GetDtcText(d, "Notes"), Module1.GetDtcText(d, "Measures"),
                DateTime.FromBinary(Module1.GetDtcTime(d, false)), DateTime.FromBinary(Module1.GetDtcTime(d, true)),
                Module1.GetDtcText(d, "ServerName"), Module1.GetDtcNumber(d, "IsActive") != 0,
                Module1.GetDtcNumber(d, "IsPrimary") != 0, Module1.GetDtcNumber(d, "IsSpecifiedForSurveillance") != 0,
                Module1.GetDtcIONames(d), null, d);
        }
    }

    public partial class SpecificService
    {
        /// <summary>
        /// A managed service over the native specific service; it keeps the pointer.
        /// </summary>
        public static unsafe ISpecificService Marshal(ecu.ISpecificService* s)
        {
            SpecificService service = new SpecificService();
            // The pointer is stored so the private setters below can write to the same native
            // service.
            service._native = s;
            service._requestName = Module1.GetSpecificServiceText(s, "RequestName");
            service.NamePresentation = Module1.GetSpecificServiceText(s, "NamePresentation");
            service.Type = Module1.GetSpecificServiceText(s, "Type");
            return service;
        }

        private unsafe void SetRequestName(string name)
        {
            // The write goes into the native service by field name. The _requestName read in
            // Marshal is not updated here.
            Module1.SetSpecificServiceText(_native, "RequestName", name);
        }

        private unsafe void SetInputValue(string value)
        {
            Module1.SetSpecificServiceText(_native, "InputValue", value);
        }
    }
}
