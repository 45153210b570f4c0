/*
 * Describes a server backed by an IcsEcu, exposing its identity fields together with property and
 * property group dictionaries that are assigned from within the assembly.
 */
using System.Collections.Generic;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Ecu.Facade.Resource;
using IProperty = Ixrano.Sdp.Ecu.Facade.IProperty;
using IPropertyGroup = Ixrano.Sdp.Ecu.Facade.IPropertyGroup;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    /// <summary>
    /// The Snoop Server Class SopsServer
    /// </summary>
    public class SopsServer : ISopsServer
    {
        public IcsEcu IcsEcu { get; internal set; }
        public IServer Resource { get; internal set; }

        /// <summary>
        /// Each identity getter returns an empty string instead of failing while IcsEcu is
        /// unassigned, so ToString also works on a partly built instance.
        /// </summary>
        public string CompleteNumber
        {
            get { return IcsEcu != null ? IcsEcu.ComplNo : string.Empty; }
        }

        public string EcuName
        {
            get { return IcsEcu != null ? IcsEcu.EcuName : string.Empty; }
        }

        public string EcuFamilyName
        {
            get { return IcsEcu != null ? IcsEcu.EcuFamilyName : string.Empty; }
        }

        #region IPropertiesHandling

        /// <summary>
        /// Both dictionaries remain null until assigned internally; nothing in this class creates
        /// them.
        /// </summary>
        public Dictionary<string, IProperty> Properties { get; internal set; }
        public Dictionary<string, IPropertyGroup> PropertyGroups { get; internal set; }

        #endregion

        public override string ToString()
        {
            return "FamilyName: " + EcuFamilyName + " Name: " + EcuName + " CompleteNumber: " + CompleteNumber;
        }
    }
}
