/*
 * Builds and refreshes the property model of an ECU server after a read, adjust or write of its
 * properties, and clears it on remove. DoTask dispatches on the pending task, and each ECU task
 * method ends in CreateAllProperties, which rebuilds everything in a fixed order: clear the old
 * model, wrap the ECU's function parameters as SdpFp objects, read and attach fingerprints, match
 * parameters to the resource's property definitions, build property groups and log the outcome.
 * The parameter map is shared across these steps and shrinks as CreateProperty consumes entries,
 * so the log can list what stayed unmatched. After a handled task, DoTask clears it and notifies
 * the server's PropertiesHandling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrano.Sdp.ConditionFrameworkWrapper;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.ScommWrapper;
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.Measurement.Facade;
using Res = Ixrano.Sdp.Ecu.Resource;
using FacRes = Ixrano.Sdp.Ecu.Facade.Resource;

namespace Ixrano.Sdp.Ecu.Enterprise
{
    internal class PropertiesWorker
    {
        internal void DoTask(PropertiesInfo propertiesInfo)
        {
            // With no pending task the method returns at once, without the callback or log entry
            // below.
            if (propertiesInfo.PropertiesTask == null) return;

            // The shared SOPS object is fetched once here and handed by ref into the ECU call of
            // the chosen task.
            IcsSops sops = Factory.GetIBSManager().EcuSops;
            switch (propertiesInfo.PropertiesTask.Task)
            {
                case PropertiesTaskData.TaskType.Read:
                    ReadPropertiesTask(propertiesInfo, sops);
                    break;
                case PropertiesTaskData.TaskType.Adjust:
                    AdjustPropertiesTask(propertiesInfo, sops);
                    break;
                case PropertiesTaskData.TaskType.Write:
                    WritePropertiesTask(propertiesInfo, sops);
                    break;
                case PropertiesTaskData.TaskType.Remove:
                    // Remove only clears the model: no ECU call is made and no error check runs.
                    Log.WriteInfoLogEvent("Remove Properties started on: " + propertiesInfo.SdpServer);
                    RemoveProperties(propertiesInfo);
                    break;
                // An unknown task type throws here, so the task is not cleared and the callback
                // never runs.
                default:
                    throw new ArgumentOutOfRangeException("No PropertiesTaskData found");
            }

            // The task is cleared before the callback, so a later DoTask call returns at once
            // unless a new task has been set.
            propertiesInfo.PropertiesTask = null;
            ((PropertiesHandling)propertiesInfo.SdpServer.PropertiesHandling).PropertiesCallback();
            Log.WriteInfoLogEvent("Properties task done on: " + propertiesInfo.SdpServer + " " + propertiesInfo.SdpErrorInformation);
        }

        /// <summary>
        /// Writes in EOL or spare-part mode and rebuilds the model, but only when the server has a
        /// resource, is EOL programmed and is not in boot; otherwise res stays -1.
        /// </summary>
        private void WritePropertiesTask(PropertiesInfo info, IcsSops sops)
        {
            long res = -1;
            Log.WriteInfoLogEvent("Write Properties started on: " + info.SdpServer);
            IcsUserDataBlock userInput = default(IcsUserDataBlock);

            if (info.SdpServer.Resource != null &&
                info.SdpServer.Resource.IsEolProgrammed && !info.SdpServer.IsInBoot)
            {
                switch (info.PropertiesTask.PropertiesMode)
                {
                    case PropertiesTaskData.WritePropertiesMode.Eol:
                        res = info.IcsCommonEcu.WriteProperties(ref sops, ref userInput, "EOL");
                        break;
                    case PropertiesTaskData.WritePropertiesMode.SparePart:
                        res = info.IcsCommonEcu.WriteProperties(ref sops, ref userInput, "SPAREPART");
                        // A spare-part write that returns 0 clears NotSparePartAdapted on the
                        // server.
                        if (res == 0) info.SdpServer.NotSparePartAdapted = false;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                CreateAllProperties(info);
            }
            
            // A server whose resource is not EOL programmed gets 0 in the error check instead of
            // res. Examples: resource null gives -1; EOL programmed but in boot gives -1; not EOL
            // programmed gives 0 without any write.
            if(info.SdpServer.Resource != null && !info.SdpServer.Resource.IsEolProgrammed)
            {
                info.ServerErrorHandling.CheckError(info, 0);
            }
            else
            {
                info.ServerErrorHandling.CheckError(info, res);
            }
        }

 
        /// <summary>
        /// Same gating and error-check rule as WritePropertiesTask, with a single AdjustProperties
        /// call instead of a mode switch.
        /// </summary>
        private void AdjustPropertiesTask(PropertiesInfo info, IcsSops sops)
        {
            long res = -1;
            Log.WriteInfoLogEvent("Adjust Properties started on: " + info.SdpServer);
            IcsUserDataBlock userInput = default(IcsUserDataBlock);

            if (info.SdpServer.Resource != null &&
                info.SdpServer.Resource.IsEolProgrammed && !info.SdpServer.IsInBoot)
            {
                res = info.IcsCommonEcu.AdjustProperties(ref sops, ref userInput);
                CreateAllProperties(info);
            }
            
            if(info.SdpServer.Resource != null && !info.SdpServer.Resource.IsEolProgrammed)
            {
                info.ServerErrorHandling.CheckError(info, 0);
            }
            else
            {
                info.ServerErrorHandling.CheckError(info, res);
            }
        }


        /// <summary>
        /// Unlike write and adjust, reading needs no EOL programming, only a resource and not being
        /// in boot; without them -1 goes to CheckError and the model is left unchanged.
        /// </summary>
        private void ReadPropertiesTask(PropertiesInfo info, IcsSops sops)
        {
            long res = -1;
            Log.WriteInfoLogEvent("Read Properties started on: " + info.SdpServer);
            IcsUserDataBlock userInput = default(IcsUserDataBlock);

            if (info.SdpServer.Resource != null && !info.SdpServer.IsInBoot)
            {
                res = info.SdpServer.IcsCommonEcu.ReadProperties(ref sops, ref userInput);
                CreateAllProperties(info);
            }
            
            info.ServerErrorHandling.CheckError(info, res);
        }

        /// <summary>
        /// The order matters: CreateProperty removes matched entries from fpDict, and LogProperties
        /// then reports what is left as unmatched. Any exception is logged and swallowed, so the
        /// model may be left cleared or only partly built.
        /// </summary>
        private void CreateAllProperties(PropertiesInfo info)
        {
            try
            {
                RemoveProperties(info);
                var ecu = GetEcu(info);
                var fpDict = CreateSdpFp(ecu);

                info.Fingerprints = ReadAllFingerPrints(info.SdpServer.IcsCommonEcu);
                SetFingerPrint(info.Fingerprints, fpDict);
                info.Properties = CreateProperty(info.SdpServer.Resource, fpDict);
                info.PropertyGroups = CreatePropertyGroup(info);
                LogProperties(info, fpDict);
            }
            catch(Exception ex)
            {
                Log.WriteDeveloperLogEvent("Exception in CreateAllProperties " + ex.Message);
            } 
        }

        /// <summary>
        /// Writes to the developer log the resource definitions whose keys are missing from the
        /// created properties (dropped by their category condition or lacking a parameter), the
        /// parameters left in fpDict, and every created property. Nothing is logged when the
        /// resource is not a Res.Server.
        /// </summary>
        private void LogProperties(PropertiesInfo info, Dictionary<string, ISdpFp> fpDict)
        {
            var server = info.SdpServer.Resource as Res.Server;
            if (server == null) return; 
            
            var propsInSdpDbOnly = server.AllProperties.Keys.Except(info.Properties.Keys);
            if (propsInSdpDbOnly.Count() != 0)
            {
                Log.WriteDeveloperLogEvent("The following properties are only defined in the MIROTO database");
            }
            foreach (var key in propsInSdpDbOnly)
            {
                Log.WriteDeveloperLogEvent("Property name: " + server.AllProperties[key].Name);
            }

            if (fpDict.Count != 0)
            {
                Log.WriteDeveloperLogEvent("The following function parameters do only exist in the PSM response");
            }
            foreach (var fpPair in fpDict)
            {
                Log.WriteDeveloperLogEvent("Fp name: " + fpPair.Value.Name + " , Value: " + fpPair.Value.RawValue + " " + fpPair.Value.RawUnit);
            }

            if(info.Properties.Count != 0)
            {
                Log.WriteDeveloperLogEvent("The following properties are created");
            }
            foreach (var propPair in info.Properties)
            {
                Log.WriteDeveloperLogEvent(propPair.Value.ToString());
            }
        }

        /// <summary>
        /// Links each parameter to the fingerprint whose id equals its FingerPrintId; a parameter
        /// without a match keeps whatever FingerPrint it had.
        /// </summary>
        private void SetFingerPrint(Dictionary<string, IFingerPrint> fingerPrints, Dictionary<string, ISdpFp> sdpFps )
        {
            
            foreach(var fpPair in sdpFps)
            {
                var sdpFp = fpPair.Value as SdpFp;
                IFingerPrint fingerPrintEcu;
                if (fingerPrints.TryGetValue(sdpFp.FingerPrintId, out fingerPrintEcu))
                {
                    sdpFp.FingerPrint = fingerPrintEcu;
                }
            }
        }

        /// <summary>
        /// Reads every fingerprint id listed by the ECU into a FingerPrint keyed by that id; a null
        /// list gives an empty map, and a repeated id makes Add throw.
        /// </summary>
        private Dictionary<string, IFingerPrint> ReadAllFingerPrints(IcsCommonEcu commonEcu)
        {
            Dictionary<string, IFingerPrint> retVal = new Dictionary<string, IFingerPrint>();
            var fingerPrints = commonEcu.AllFingerPrints;
            if(fingerPrints == null) return retVal;
            
            foreach(var fpId in fingerPrints)
            {
                IcsUserDataBlock userDataBlock = default(IcsUserDataBlock);
                commonEcu.ReadFingerPrint(fpId, ref userDataBlock);
                retVal.Add(fpId, new FingerPrint(userDataBlock));
            }
            return retVal;
        }
        
        /// <summary>
        /// Clears info.Properties and the handler's own property and group maps, so all three must
        /// be non-null here.
        /// </summary>
        private void RemoveProperties(PropertiesInfo info)
        {
            info.Properties.Clear();
            info.SdpServer.PropertiesHandling.PropertyGroups.Clear();
            info.SdpServer.PropertiesHandling.Properties.Clear();
        }

        /// <summary>
        /// Uses the server's own resource as the source of the group definitions.
        /// </summary>
        internal Dictionary<string, IPropertyGroup> CreatePropertyGroup(PropertiesInfo info)
        {
            return CreatePropertyGroup(info, info.SdpServer.Resource);
        }
        
        internal Dictionary<string, IPropertyGroup> CreatePropertyGroup(PropertiesInfo info, Ixrano.Sdp.Ecu.Facade.Resource.IServer resourceServer)
        {
            Dictionary<string, IPropertyGroup> dictionary = new Dictionary<string, IPropertyGroup>();

            foreach(var prop in resourceServer.PropertGroups)
            {
                PropertyGroup propertyGroupValue = new PropertyGroup(info) {Resource = prop};
                // Groups are keyed by resource name, so of two groups with the same name the later
                // one replaces the earlier.
                dictionary[propertyGroupValue.Resource.Name] = propertyGroupValue;
            }
            return dictionary;
        }

        /// <summary>
        /// Returns null when there is no resource. Otherwise each definition whose category
        /// condition holds is matched to a parameter by name; a matched parameter gets its Property
        /// and PhysicalQuantity, is initialised, and is removed from fpDict, leaving only unmatched
        /// ones there.
        /// </summary>
        internal Dictionary<string, IProperty> CreateProperty(FacRes.IServer resServer, IDictionary<string, ISdpFp> fpDict)
        {
            if(resServer == null) return null;
            Dictionary<string, IProperty> props = new Dictionary<string, IProperty>();
            // Lookups go to this copy, so a parameter already removed from fpDict can still be
            // found by a later property naming the same parameter.
            Dictionary<string, ISdpFp> tempDict = new Dictionary<string, ISdpFp>(fpDict);

            foreach (Res.Property mainProp in resServer.Properties)
            {
                IProperty prop = null;

                var condition = ConditionFactory.GetGlobalCondition("CategoryCondition", 
                                                                        mainProp.CategoryCondition);
                // A missing condition counts as met; only a condition that evaluates to false
                // drops the property.
                if (condition != null && !condition.Eval() )
                {
                    continue;
                }
                
                switch (mainProp.PropertyType)
                {
                    case FacRes.PropertyType.Simple:
                        Res.SimpleProperty simpeProp = (Res.SimpleProperty)mainProp; 
                        ISdpFp sdpFp;
                        if (tempDict.TryGetValue(simpeProp.FunctionParameter, out sdpFp))
                        {
                            SimpleProperty simpelPropValue = new SimpleProperty() {SdpFp = sdpFp, Resource = mainProp};
                            prop = simpelPropValue;
                            (sdpFp as SdpFp).Property = prop;
                            (sdpFp as SdpFp).PhysicalQuantity = Ixrano.Sdp.Measurement.Factory.GetIBSManager().GetPhysicalQuantity(((Res.SimpleProperty) prop.Resource).PhysicalQuantity);
                            (sdpFp as SdpFp).Intialize();
                            fpDict.Remove((sdpFp as SdpFp).IcsFp.Name);
                        }
                        break;
                    // A combined property is also wrapped in a SimpleProperty, with the physical
                    // quantity taken from the CombinedProperty resource.
                    case FacRes.PropertyType.Combined:
                        Res.CombinedProperty combProp = (Res.CombinedProperty)mainProp;
                        if (tempDict.TryGetValue(combProp.FunctionParameter, out sdpFp))
                        {
                            SimpleProperty simpelPropValue = new SimpleProperty() { SdpFp = sdpFp, Resource = mainProp };
                            prop = simpelPropValue;
                            (sdpFp as SdpFp).Property = prop;
                            (sdpFp as SdpFp).PhysicalQuantity = Ixrano.Sdp.Measurement.Factory.GetIBSManager().GetPhysicalQuantity(((Res.CombinedProperty)prop.Resource).PhysicalQuantity);
                            (sdpFp as SdpFp).Intialize();
                            fpDict.Remove((sdpFp as SdpFp).IcsFp.Name);
                        }
                        break;
                    // A composite needs both axis parameters, or the property is dropped. When X
                    // matches but Y does not, the X parameter has already been linked and removed
                    // from fpDict by then.
                    case FacRes.PropertyType.Composite:
                        Res.CompositeProperty compProp = (Res.CompositeProperty)mainProp;

                        prop = new CompositeProperty();
                        if (tempDict.TryGetValue(compProp.XAxis.FunctionParameter, out sdpFp))
                        {
                            var compPropValue = prop as CompositeProperty;
                            compPropValue.SdpFpX = sdpFp;
                            compPropValue.Resource = mainProp;
                            (sdpFp as SdpFp).Property = compPropValue;
                            (sdpFp as SdpFp).PhysicalQuantity = Ixrano.Sdp.Measurement.Factory.GetIBSManager().GetPhysicalQuantity(((Res.CompositeProperty)prop.Resource).XAxis.PhysicalQuantity);
                            fpDict.Remove((sdpFp as SdpFp).IcsFp.Name);
                        }
                        else
                        {
                            continue;
                        }
                        if (tempDict.TryGetValue(compProp.YAxis.FunctionParameter, out sdpFp))
                        {
                            var compPropValue = prop as CompositeProperty;
                            compPropValue.SdpFpY = sdpFp;
                            compPropValue.Resource = mainProp;
                            (sdpFp as SdpFp).Property = compPropValue;
                            (sdpFp as SdpFp).PhysicalQuantity = Ixrano.Sdp.Measurement.Factory.GetIBSManager().GetPhysicalQuantity(((Res.CompositeProperty)prop.Resource).YAxis.PhysicalQuantity);
                            fpDict.Remove((sdpFp as SdpFp).IcsFp.Name);
                        }
                        else
                        {
                            continue;
                        }
                        // sdpFp now holds the Y-axis parameter, so only that one is initialised
                        // here.
                        if(sdpFp != null)
                        {
                            (sdpFp as SdpFp).Intialize();
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Could not find any PropertyType");
                }
                
                // prop stays null when a simple or combined property found no parameter. Add
                // throws if two created properties share a resource name.
                if (prop != null)
                {
                    props.Add(prop.Resource.Name, prop);
                }
            }

            return props;
        }


        /// <summary>
        /// Wraps each raw parameter in the SdpFp subclass for its type, keyed by the parameter's
        /// own name rather than the incoming key; null input gives an empty map. An unknown type or
        /// a repeated name throws and aborts the whole map.
        /// </summary>
        internal Dictionary<string, ISdpFp> CreateSdpFp(Dictionary<string, IcsFp> fps)
        {
            Dictionary<string, ISdpFp> retVal = new Dictionary<string, ISdpFp>();

            if(fps == null) return retVal;

            foreach (KeyValuePair<string, IcsFp> pair in fps)
            {
                ISdpFp sdpFp = null;
                IcsFp icsFp = pair.Value;

                switch ((FpType)icsFp.Type)
                {
                    // Bool parameters share the enum wrapper.
                    case FpType.Bool:
                    case FpType.Enum:
                        sdpFp = new SdpFpEnum(icsFp);
                        break;
                    case FpType.Int:
                        sdpFp = new SdpFpInt(icsFp);
                        break;
                    case FpType.Float:
                        sdpFp = new SdpFpDecimal(icsFp);
                        break;
                    case FpType.IntExtraEnum:
                        sdpFp = new SdpFpIntExtraEnum(icsFp);
                        break;
                    case FpType.FloatExtraEnum:
                        sdpFp = new SdpFpDecimalExtraEnum(icsFp);
                        break;
                    case FpType.IntVector:
                        sdpFp = new SdpFpIntVector(icsFp);
                        break;
                    case FpType.FloatVector:
                        sdpFp = new SdpFpDecimalVector(icsFp);
                        break;
                    case FpType.NoType:
                        sdpFp = new SdpFpNoType(icsFp);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("Could not find any FpType");
                }
               
                retVal.Add(icsFp.Name, sdpFp);
            }

            return retVal;
        }

        internal Dictionary<string, ISdpFp> CreateSdpFp(IcsEcu icsEcu)
        {
            Dictionary<string, IcsFp> fps = GetFps(icsEcu);
            return CreateSdpFp(fps);
        }

        /// <summary>
        /// Looks up the ECU object through the shared SOPS by its CAN address; Convert.ToByte
        /// throws if the address does not fit in a byte.
        /// </summary>
        private IcsEcu GetEcu(ServerInfo serverInfo)
        {
            byte canAdr = Convert.ToByte(serverInfo.IcsCommonEcu.CanAddress);
            IcsEcu icsEcu = default(IcsEcu);
            Factory.GetIBSManager().EcuSops.GetEcu(canAdr, out icsEcu);
            return icsEcu;
        }

        /// <summary>
        /// A null ECU yields an empty map; otherwise the ECU fills the map through ref, and
        /// CreateSdpFp also copes if it is left null.
        /// </summary>
        private Dictionary<string, IcsFp> GetFps(IcsEcu icsEcu)
        {
            Dictionary<string, IcsFp> fps = null;

            if (icsEcu == null)
            {
                fps = new Dictionary<string, IcsFp>();
            }
            else
            {
                icsEcu.GetFps(ref fps);
            }

            return fps;
        }

   }
}
