/*
 * Exposes product-level operations over a native product interface, mostly by checking or
 * converting arguments and passing them on to overloads that take raw values. ECU lookups and
 * lists all go through an ECU factory obtained in the constructor. The overloads that take an
 * EcuSystem reject values with bits set in the high byte of the low 16 bits, then narrow the value
 * to a byte address. An HResultException passes through unchanged, while any other exception
 * becomes a return code from HandleException. The list properties fall back to an empty list and
 * trace failures rather than returning them as codes.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

using Smapi.Utils;
using Smapi.Errors;
using Smapi.Ecus;
using Smapi.Collections;

namespace Smapi
{
    internal partial class CProduct
         : ProductErrorInfo, ICProduct
    {
        private delegate void ReleasedProductDelegate();
        private ReleasedProductDelegate _releasedProductDelegate;
        /// <summary>
        /// Source of every ECU object and ECU list this class returns; it is set once in the
        /// constructor and read by the list properties and the GetOneECU overloads.
        /// </summary>
        private CEcuFactory _ecuFactory;

        public unsafe CProduct(ICS_Product* productInterface)
            : base(productInterface)
        {
            // This is set only after both fields are assigned, so the finally block can tell a
            // constructor that completed from one that threw.
            bool success = false;
            try
            {
                _releasedProductDelegate = null;
                _ecuFactory = CEcuFactory.Instance();                

                success = true;
            }
            finally
            {
                if (!success)
                {
                    // A throwing constructor hands no object back to its caller, so nobody could
                    // dispose the base part later; it is disposed here and the exception still
                    // propagates.
                    base.Dispose(true);
                }
            }
        }

        private void SetReleasedProductHandler()
        {
        }

        private void RemoveReleasedProductHandler()
        {
        }

        /// <summary>
        /// Accepts only a unique ECU system, one whose value fits in the low byte, and passes that
        /// byte to the byte-taking overload. The forwarding call sits after the try, so exceptions
        /// it raises are not converted to a code here.
        /// </summary>
        public unsafe virtual ScommHResult UngetAllECUs(EcuSystem ecuSystem) 
        {            
            ProductErrorHandler eThrower = new ProductErrorHandler(this);
            try
            {
                // Shifting the 16-bit value right by 8 leaves only its high byte: 0x0140 gives 1
                // and is rejected, while 0x0040 gives 0 and goes on as address 0x40.
                if ((UInt16)ecuSystem >> 8 != 0)
                {
                    String strMsg = String.Format("Can only unget unique ECU's. {0:X} is not unique.", ecuSystem);

                    eThrower.Message = strMsg;

                    eThrower.ErrorGroup = ErrorGroup.Application;
                    eThrower.ErrorAction = ErrorAction.Retry;

                    eThrower.CreateError(ScommHResult.EN_INVALIDARG);
                }
            }
            catch (HResultException)
            {
                // An HResultException is rethrown as it is, so only other exceptions are turned
                // into a return code by HandleException.
                throw;
            }            
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return UngetAllECUs((Byte)ecuSystem);
        }

        public unsafe virtual ScommHResult GetAllECUs(
            out DefaultEcuList ecuList) 
        {
            // It is assigned before the try so the out parameter is null whenever an error code is
            // returned.
            ecuList = null;
            try
            {
                ecuList = _ecuFactory.GetEcuList();
            }
            catch (HResultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return ScommHResult.SN_OK;
        }

        public unsafe virtual DefaultEcuList AllDefaultECUs
        {
            get
            {
                // Starts as an empty list so the getter still returns a non-null list when the
                // factory call fails.
                DefaultEcuList defaultEcuList = new DefaultEcuList();
                try
                {
                    defaultEcuList = _ecuFactory.GetEcuList();
                }
                catch (NoException ex)
                {
                    // SN_MISSING means the list is simply absent and is ignored without a trace;
                    // any other result code is traced as a warning.
                    if (ex.HResult != ScommHResult.SN_MISSING)
                    {
                        // Inside a property getter GetCurrentMethod names the accessor, so the
                        // text reads "get_AllDefaultECUs failed.".
                        string strMessage
                            = String.Concat(
                                MethodInfo.GetCurrentMethod().Name,
                                 " failed.");
                        SmapiTracer.TraceOut(
                            System.Diagnostics.TraceLevel.Warning,
                            strMessage);
                    }
                }
                catch (MissingDataException)
                {
                }
                catch (Exception ex)
                {
                    // The exception text is passed as the argument for the {0} placeholder in the
                    // message below.
                    object message = ex.Message;
                    String strMessage
                        = String.Concat(
                            MethodInfo.GetCurrentMethod().Name,
                             " failed: {0}");
                    SmapiTracer.TraceOut(                        
                        System.Diagnostics.TraceLevel.Warning,
                        strMessage,
                        message);
                    // This runs only for unexpected failures, after the warning is traced; the
                    // missing-data cases above skip it.
                    this.AssertNotDisposed
                        (ex);
                }

                return defaultEcuList;
            }
        }
    
        /// <summary>
        /// Mirrors AllDefaultECUs for the common ECU list, with the same empty-list fallback and
        /// the same rules for what gets traced.
        /// </summary>
        public unsafe virtual CommonEcuList AllCommonECUs
        {
            get
            {
                CommonEcuList commonEcuList = new CommonEcuList();
                try
                {
                    commonEcuList = _ecuFactory.GetCommonEcuList();
                }
                catch (NoException ex)
                {
                    if (ex.HResult != ScommHResult.SN_MISSING)
                    {
                        string strMessage
                            = String.Concat(
                                MethodInfo.GetCurrentMethod().Name,
                                 " failed.");
                        SmapiTracer.TraceOut(
                            System.Diagnostics.TraceLevel.Warning,
                            strMessage);
                    }
                }
                catch (MissingDataException)
                {
                }
                catch (Exception ex)
                {
                    object message = ex.Message;
                    String strMessage
                        = String.Concat(
                            MethodInfo.GetCurrentMethod().Name,
                             " failed: {0}");
                    SmapiTracer.TraceOut(
                        System.Diagnostics.TraceLevel.Warning,
                        strMessage,
                        message);
                    this.AssertNotDisposed
                        (ex);
                }

                return commonEcuList;
            }
        }
            
        /// <summary>
        /// Narrows the system straight to its low byte with no uniqueness check, so 0x0140 looks up
        /// address 0x40, where the other EcuSystem overloads reject such a value instead.
        /// </summary>
        public unsafe virtual ScommHResult GetOneECU(
            EcuSystem ecuSystem,
            out ICDefaultEcu defaultEcu) 
        {
            defaultEcu = null;
            try
            {
                Byte canAddress = (Byte)ecuSystem;
                defaultEcu = _ecuFactory.GetEcu(canAddress);                
            }
            catch (HResultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return ScommHResult.SN_OK;
        }

        /// <summary>
        /// Looks up the ECU by raw CAN address. A failure other than HResultException comes back as
        /// a code from HandleException and leaves defaultEcu null.
        /// </summary>
        public unsafe virtual ScommHResult GetOneECU(
            Byte canAddress,
            out ICDefaultEcu defaultEcu)
        {                  
            defaultEcu = null;
            try
            {
                defaultEcu = _ecuFactory.GetEcu(canAddress);                
            }
            catch (HResultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return ScommHResult.SN_OK;
        }
        
        /// <summary>
        /// Resolves an ECU by family name. The trimmed name is mapped to an address by the factory,
        /// and that address is then looked up as in the byte overload.
        /// </summary>
        public unsafe virtual ScommHResult GetOneECU(
            String ecuFamily,
            out ICDefaultEcu defaultEcu)
        {                  
            ProductErrorHandler eThrower = new ProductErrorHandler(this);
            defaultEcu = null;
            try
            {
                if(ecuFamily == null)
                {                   
                    eThrower.Message = "String argument 'systemName' cannot be null.";

                    eThrower.ErrorGroup = ErrorGroup.Application;
                    eThrower.ErrorAction = ErrorAction.Retry;

                    eThrower.CreateError(ScommHResult.EN_INVALIDARG);
                }
                // Trimming keeps leading and trailing whitespace out of the name lookup, and the
                // same trimmed form appears in the error text.
                Byte ecuAddress = _ecuFactory.GetAddress(ecuFamily.Trim());
                // A factory result of Byte.MaxValue (255) marks an unknown name, so address 255
                // itself can never be reached through this overload.
                if(ecuAddress == Byte.MaxValue)
                {                   
                    eThrower.Message = string.Format("{0} is not a defined ECU system name.",ecuFamily.Trim());

                    eThrower.ErrorGroup = ErrorGroup.Application;
                    eThrower.ErrorAction = ErrorAction.Retry;

                    eThrower.CreateError(ScommHResult.EN_INVALIDARG);

                }
                defaultEcu = _ecuFactory.GetEcu(ecuAddress);
            }
            catch (HResultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return ScommHResult.SN_OK;
        }

        
        /// <summary>
        /// Applies the same high-byte check as UngetAllECUs, then reads the ECU through the byte
        /// overload using a single database path.
        /// </summary>
        public unsafe virtual ScommHResult ReadOneECU(
            EcuSystem ecuSystem,             
            String dbPath,
            out ICDefaultEcu defaultEcu) 
        {        
            ProductErrorHandler eThrower = new ProductErrorHandler(this);
            defaultEcu = null;
            try
            {
                if ((UInt16)ecuSystem >> 8 != 0)
                {
                    String strMsg = String.Format("Can only read unique ECU's. {0:X} is not unique.", ecuSystem);

                    eThrower.Message = strMsg;

                    eThrower.ErrorGroup = ErrorGroup.Application;
                    eThrower.ErrorAction = ErrorAction.Retry;

                    eThrower.CreateError(ScommHResult.EN_INVALIDARG);
                }
            }
            catch (HResultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return ReadOneECU((Byte)ecuSystem, dbPath, out defaultEcu);                
        }

        /// <summary>
        /// Variant that takes separate ECU and key files; after the same high-byte check both paths
        /// are passed on unchanged.
        /// </summary>
        public unsafe virtual ScommHResult ReadOneECU(
            EcuSystem ecuSystem,
            String ecuFile,
            String keyFile,
            out ICDefaultEcu defaultEcu) 
        {
            ProductErrorHandler eThrower = new ProductErrorHandler(this);
            defaultEcu = null;

            try
            {
                if ((UInt16)ecuSystem >> 8 != 0)
                {
                    String strMsg = String.Format("Can only read unique ECU's. {0:X} is not unique.", ecuSystem);

                    eThrower.Message = strMsg;

                    eThrower.ErrorGroup = ErrorGroup.Application;
                    eThrower.ErrorAction = ErrorAction.Retry;

                    eThrower.CreateError(ScommHResult.EN_INVALIDARG);
                }
            }
            catch (HResultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return ReadOneECU((Byte)ecuSystem, ecuFile, keyFile, out defaultEcu);
        }       
      

        /// <summary>
        /// The preset flags are passed as their UInt32 value to the numeric overload.
        /// </summary>
        public unsafe virtual ScommHResult ActLogFile(
            ICProduct.LogSettingsPresets settings, 
            string name, 
            string path) 
        {
            return ActLogFile((UInt32)settings, name, path);         
        }


        public unsafe virtual ScommHResult CloseLogFiles(
            ICProduct.LogSettingsPresets settings) 
        {                        
            return CloseLogFiles((UInt32)settings);
        }
    
        /// <summary>
        /// The recording mode is passed on as its UInt32 value.
        /// </summary>
        public unsafe virtual ScommHResult StartRecording(
            ICProduct.SimulationRecordingMode mode) 
        {          
            return StartRecording((UInt32)mode);
        }
    
        public unsafe virtual ScommHResult StopRecording(
            ICProduct.SimulationFileType fileType,
            String path,
            String fileName) 
        {       
            // An empty string fills the fourth argument of the longer overload.
            return StopRecording(fileType, path, fileName, String.Empty);
        }


        /// <summary>
        /// Creates a unique ECU of a named class from ECU and key files. The system must pass the
        /// high-byte check before it is narrowed to a byte address.
        /// </summary>
        public unsafe virtual ScommHResult CreateOneECU(
            EcuSystem ecuSystem,
            CEcuProp ecuProp,            
            String className,
            String ecuFile,
            String keyFile,
            out ICDefaultEcu defEcu)
        {
            ProductErrorHandler eThrower = new ProductErrorHandler(this);
            defEcu = null;

            try
            {                
                if ((UInt16)ecuSystem >> 8 != 0)
                {
                    String strMsg = String.Format("Can only create unique ECU's. {0:X} is not unique.", ecuSystem);

                    eThrower.Message = strMsg;

                    eThrower.ErrorGroup = ErrorGroup.Application;
                    eThrower.ErrorAction = ErrorAction.Retry;

                    eThrower.CreateError(ScommHResult.EN_INVALIDARG);
                }
            }
            catch (HResultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return CreateOneECU(
                (Byte)ecuSystem, 
                ecuProp, 
                className, 
                ecuFile, 
                keyFile, 
                out defEcu);                
        }

        /// <summary>
        /// Same as the overload above but without a class name, forwarding to the five-argument
        /// byte overload.
        /// </summary>
        public unsafe virtual ScommHResult CreateOneECU(
            EcuSystem ecuSystem,
            CEcuProp ecuProp,
            String ecuFile,
            String keyFile,
            out ICDefaultEcu defEcu)
        {
            ProductErrorHandler eThrower = new ProductErrorHandler(this);
            defEcu = null;

            try
            {                
                if ((UInt16)ecuSystem >> 8 != 0)
                {
                    String strMsg = String.Format("Can only create unique ECU's. {0:X} is not unique.", ecuSystem);

                    eThrower.Message = strMsg;

                    eThrower.ErrorGroup = ErrorGroup.Application;
                    eThrower.ErrorAction = ErrorAction.Retry;

                    eThrower.CreateError(ScommHResult.EN_INVALIDARG);
                }
            }
            catch (HResultException)
            {
                throw;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
            return CreateOneECU(
                (Byte)ecuSystem, 
                ecuProp, 
                ecuFile, 
                keyFile, 
                out defEcu);                
        }


        /// <summary>
        /// Both branches pass the disposing flag unchanged to the base, and this class releases
        /// nothing itself. The base call sits in a finally block, so once that block is entered the
        /// call is not skipped.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)]bool explicitDisposing)
        {                        
            if(explicitDisposing)
            {
                try
                {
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
