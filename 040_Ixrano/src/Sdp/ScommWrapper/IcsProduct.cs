/*
 * Wraps the SCOMM product and its factory. IcsProductFactory hands out a wrapper of the factory
 * singleton, and CreateInstanceExByLicense asks that singleton to create the product, which
 * GetManagedProduct then wraps. IcsProduct forwards CAN, demo and logging calls to that product
 * and returns its codes unchanged. It also turns the product's control units into common ECU
 * handles and its vehicle into a SOPS. Each wrapper holds only a pointer, which Dispose clears
 * without freeing anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ScommNative;

namespace Ixrano.Sdp.ScommWrapper
{
    /// <summary>
    /// The SCOMM product: one session with the VCI hardware, the CAN connection and the vehicle behind it.
    /// </summary>
    public class IcsProduct : IDisposable
    {
        private unsafe ICS_Product* _product;

        public static unsafe IcsProduct Marshal(IntPtr from)
        {
            return new IcsProduct((ICS_Product*)from.ToPointer());
        }

        public unsafe IcsProduct(ICS_Product* product)
        {
            _product = product;
        }

        private Product Native
        {
            // Resolved on each use, so the wrapper follows whatever managed Product is mapped to
            // _product.
            get { unsafe { return (Product)Objects.Get(_product); } }
        }

        public unsafe void GetHardwareInterface(out IcsHardware hardware)
        {
            // Each call makes a new IcsHardware around a new handle to the product's hardware.
            hardware = new IcsHardware(Objects.New<ICS_Hardware>(Native.Hardware));
        }

        public int ConnectToCan()
        {
            return Native.ConnectToCan();
        }

        public int DisconnectFromCan()
        {
            return Native.DisconnectFromCan();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool ConnectedToCan()
        {
            return Native.ConnectedToCan;
        }

        public int SetDemoMode([MarshalAs(UnmanagedType.U1)] bool demoMode)
        {
            return Native.SetDemoMode(demoMode);
        }

        public int SetDemoFile(string demoFilePath, string demoFileName)
        {
            // Path.Combine adds a separator between folder and file name unless the folder already
            // ends in one. A rooted file name replaces the folder entirely.
            return Native.SetDemoFile(Path.Combine(demoFilePath, demoFileName));
        }

        public int ActLogFile(int logConfiguration, string prefix, string logFilePath)
        {
            return Native.ActLogFile(logConfiguration, prefix, logFilePath);
        }

        public int SuspendLogFile()
        {
            return Native.SuspendLogFile();
        }

        public int ResumeLogFile()
        {
            return Native.ResumeLogFile();
        }

        /// <summary>
        /// The common ECUs of every control unit that answers on CAN.
        /// </summary>
        public unsafe int ReadAllEcus(out List<IntPtr> commonEcus)
        {
            List<Ecu> ecus;
            // The read goes through SmapiKwp with the managed product, not through the product
            // itself.
            int result = SmapiKwp.ReadAllEcus(Native, out ecus);
            // Each Ecu becomes a native common ECU handle passed as an IntPtr, the pointer type
            // the IcsCommonEcu constructor takes.
            commonEcus = ecus.ConvertAll(ecu => (IntPtr)Objects.New<ICS_CommonECU>(ecu));
            return result;
        }

        /// <summary>
        /// A SOPS for the vehicle behind the VCI, from its control units' parameters; empty with no vehicle.
        /// </summary>
        public unsafe IcsSops CreateSopsProduct()
        {
            Vehicle vehicle = Native.Vehicle;
            // With no vehicle, the SOPS is a new empty one; otherwise it is built from the
            // vehicle.
            return new IcsSops(Objects.New<sops.ISops>(vehicle == null ? new Sops() : Sops.FromVehicle(vehicle)));
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            _product = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public class IcsProductFactory : IDisposable
    {
        private unsafe ICS_ProductFactory* _productFactory;

        private unsafe IcsProductFactory(ICS_ProductFactory* productFactory)
        {
            _productFactory = productFactory;
        }

        public static unsafe IcsProductFactory GetManagedIcsProductFactory()
        {
            // Every call makes a new handle around the one ProductFactory instance.
            return new IcsProductFactory(Objects.New<ICS_ProductFactory>(ProductFactory.Instance));
        }

        /// <summary>
        /// The product made by the last successful CreateInstanceExByLicense, or null.
        /// </summary>
        public static unsafe IcsProduct GetManagedProduct()
        {
            Product product = ProductFactory.Instance.Product;
            // Reads the factory singleton directly, so it works without a factory wrapper. Each
            // call returns a new wrapper.
            return product == null ? null : new IcsProduct(Objects.New<ICS_Product>(product));
        }

        /// <summary>
        /// Creates the SCOMM product for the licence; error is 0 on success, else the refusal code.
        /// </summary>
        public unsafe void CreateInstanceExByLicense(IcsLicense license, ref int error)
        {
            ProductFactory factory = (ProductFactory)Objects.Get(_productFactory);
            // A null licence is passed on as null, and error receives the factory's code.
            error = factory.CreateInstanceExByLicense(license == null ? null : (License)Objects.Get(license.NativeLicense));
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            _productFactory = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
