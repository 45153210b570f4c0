/*
 * Wraps a resource operational data group. Name, presentation name and description come from the
 * resource, while the variable collection is assigned from outside and starts out null.
 */
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    class OperationalDataGroup : IOperationalDataGroup
    {
        #region Ctor

        public OperationalDataGroup(ServerInfo serverInfo, Facade.Resource.IOperationalDataGroup group)
        {
            _serverInfo = serverInfo;
            _resource = group;
        }

        #endregion

        #region Public Members
        public ICollection<IOperationalDataVariable> OperationalDataVariables
        {
            get
            {
                return _operationalDataVariables;
            }
            // Stores the caller's collection reference itself, so later changes the caller makes
            // to that collection show through here.
            set
            {
                _operationalDataVariables = value;
            }
        }

        /// <summary>
        /// Returns false if OperationalDataVariables was never set, because the list starts out null.
        /// </summary>
        public bool HasOperationalDataVariables
        {
            get { return OperationalDataVariables != null && OperationalDataVariables.Count > 0; }
        }

        public override string ToString()
        {
            // Gives the same text as NamePresentation.
            return _resource.NamePresentation;
        }
        #endregion

        #region Members from IOperationalDataGroup
        public string NamePresentation
        {
            get { return _resource.NamePresentation; }
        }

        public string Name
        {
            get { return _resource.Name; }
        }

        public string Description
        {
            get { return _resource.Description; }
        }
        #endregion
        #region Data members
        private readonly ServerInfo _serverInfo;

        private ICollection<IOperationalDataVariable> _operationalDataVariables;
        private Facade.Resource.IOperationalDataGroup _resource;
        #endregion

    }
}
