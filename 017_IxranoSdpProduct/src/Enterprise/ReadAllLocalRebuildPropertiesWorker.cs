/*
 * Runs on a BackgroundWorker thread to read every reconfiguration property from one SOPS and wrap
 * each as a long or discrete local rebuild property. Only ids present in both the SOPS result and
 * the persisted resource map become objects. The list is handed back through the DoWork result for
 * the completion handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ixrano.Sdp.Product.Facade;
using Ixrano.Sdp.Product.Resource;
using Ixrano.Sdp.ScommWrapper;

namespace Ixrano.Sdp.Product.Enterprise
{
    // This class enables background execution of retreival of local rebuild properties
    internal class ReadAllLocalRebuildPropertiesWorker : BackgroundWorker
    {
        private readonly IcsSops _icsSops;

        /// <summary>
        /// Progress reporting and cancellation are switched on here for every instance, since the
        /// public constructor chains to this one.
        /// </summary>
        private ReadAllLocalRebuildPropertiesWorker()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }

        public ReadAllLocalRebuildPropertiesWorker(IcsSops sops)
            : this()
        {
            _icsSops = sops;
        }

        /// <summary>
        /// Exceptions thrown here, such as a missing SOPS or a non-zero result from
        /// GetReconfigurations, end the work early. BackgroundWorker passes them to the completion
        /// handler as Error, and no result is set. Progress 0 is reported before these checks.
        /// </summary>
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            ReportProgress(0);

            if (_icsSops == null)
            {
                throw new InvalidOperationException("No SOPS available");
            }

            IDictionary<string, string> dummy;
            IDictionary<string, IcsReconfig> icsWrappers;
            var result = _icsSops.GetReconfigurations(out icsWrappers, out dummy);
            if (result != 0)
            {
                throw new Exception("Failed to retrieve configurations.");
            }

            var mappedPersistedProps = Resource.Manager.Instance.GetSortedLocalRebuildProperties();

            var localRebuildProperties = new List<ILocalRebuildProperty>();


            foreach (var idWrapperPair in icsWrappers)
            {
                var id = idWrapperPair.Key;

                Resource.LocalRebuildProperty resProp;
                // Wrapper ids without a persisted definition are skipped, as are the combined
                // property types in the switch below.
                if (mappedPersistedProps.TryGetValue(id, out resProp))
                {
                    var wrapper = idWrapperPair.Value;

                    ILocalRebuildProperty sdp3Prop;
                    switch (wrapper.Type)
                    {
                        case SCOMM_RECONFIG_PROP_TYPE.SCOMM_RECONFIG_PROP_TYPE_COMBINED_ONLY_ONE:
                        case SCOMM_RECONFIG_PROP_TYPE.SCOMM_RECONFIG_PROP_TYPE_COMBINED_ONE_OR_MORE:
                            //Currently they are not supported
                            continue;
                        case SCOMM_RECONFIG_PROP_TYPE.SCOMM_RECONFIG_PROP_TYPE_DISCRETE:
                            {
                                sdp3Prop = new LocalRebuildPropertyDiscrete(wrapper, resProp);
                                break;
                            }
                        case SCOMM_RECONFIG_PROP_TYPE.SCOMM_RECONFIG_PROP_TYPE_INTEGER:
                            {
                                sdp3Prop = new LocalRebuildPropertyLong(wrapper, resProp);
                                break;
                            }
                        // Any other type throws and discards the whole read, not just this
                        // property.
                        default:
                            {
                                throw new InvalidOperationException("Unknown type of Reconfig: " + wrapper.Type);
                            }
                    }
                    localRebuildProperties.Add(sdp3Prop);
                }
            }

            e.Result = localRebuildProperties;

            ReportProgress(100);
        }
    }
}
