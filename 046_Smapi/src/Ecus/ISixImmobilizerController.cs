/*
 * ECU interface that adds two DTC reads from a second area, each into a DtcArrayList.
 */
namespace Smapi.Ecus
{
    using Smapi.Collections;
    using Smapi.Errors;

    public interface ISixImmobilizerController : ICCommonEcu
    {
        ScommHResult ReadAllDTCsArea2(out DtcArrayList dtcList);
        ScommHResult ReadStoredDTCsArea2(out DtcArrayList dtcList);
    }
}
