/*
 * Wraps the resource framework's PLC builder so the measurement layer can read PhysicalQuantity
 * records, either all of them or one by name. A single instance is created eagerly with the type,
 * and its backend is built from configuration under the "Measurement_" prefix at that point.
 */
using System.Collections.Generic;
using Ixrano.Sdp.ResourceFramework;
using System;

namespace Ixrano.Sdp.Measurement.Resource
{
    internal class Manager : IDisposable
    {
        #region Singleton part

        private static readonly Manager _instance = new Manager();

        public static Manager Instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion

        #region Fields and Properties

        private readonly IPlcBuilder _dataBaseBackend = ResourceFramework.Factory.CreatePlcBuilderFromConfiguration("Measurement_");

        #endregion

        #region Constructor(s)

        private Manager()
        {
        }

        #endregion

        #region public methods

        public List<IPLC> GetAllPhysicalQuantity()
        {
            // The enterprise Manager turns each returned record into a PhysicalQuantity.
            return _dataBaseBackend.GetPlcs("PhysicalQuantity");
        }

        public IPLC GetPhysicalQuantity(string name)
        {
            return _dataBaseBackend.GetPlc("PhysicalQuantity", name);
        }
        #endregion

        #region IDisposable implementation

        void IDisposable.Dispose()
        {
        }
        #endregion
    }
}
