// Stands for the C++ half of part 027, the Measurement business component's native manager (mmt,
// its resource framework rfw, ctl data types, STL containers under their compiler-given names and
// the C++/CLI runtime records; not in the commit): opaque declarations of the native types the
// decompiled Module1 holds pointers to. Layouts are unknown; Module1 reads them at fixed 32-bit
// offsets.
namespace mmt
{
    internal struct IBSMeasurement { }
    internal struct IDiscreteValue { }
    internal struct IUSMeasurement { }
    internal struct IVariable { }
    internal struct MeasurementFactory { }
    namespace ent
    {
        internal struct ContinuousVariable { }
        internal struct CreateEntMgrFailedException { }
        internal struct CreateMeasurementFailedException { }
        internal struct CreatePhysicalQuantityFailedException { }
        internal struct DiscreteValue { }
        internal struct DiscreteVariable { }
        internal struct FailedToConvertUnitException { }
        internal struct Measurement { }
        internal struct MeasurementEnterpriseException { }
        internal struct MeasurementMgr { }
        internal struct PhysicalQuantity { }
        internal struct Unit { }
        internal struct UnsupportedPhysicalQuantityException { }
        internal struct UnsupportedTypeException { }
        internal struct UnsupportedUnitException { }
        internal struct Variable { }
    }
    namespace res
    {
        internal struct MeasurementResourceException { }
    }
    namespace usr
    {
        internal struct MeasurementMgr { }
        internal struct MeasurementUserException { }
    }
}

namespace rfw
{
    internal struct CreateResMgrFailedException { }
    internal struct IPLCBuilder { }
    internal struct PLC { }
}

namespace ctl
{
    internal struct GenericDataType
    {
        internal enum Type { }
    }
}

namespace eh
{
    internal struct BaseException { }
    internal struct IBaseException { }
}

namespace b
{
    internal struct LanguageSupport { }
    internal struct Progress
    {
        internal enum State { mq }
    }
    internal class ThisModule { }
}

namespace std
{
    internal struct _Aux_cont { }
    internal struct az { }
    internal struct ba { internal struct bb { } }
    internal struct bc { internal struct _Node { } }
    internal struct bd { internal struct be { } }
    internal struct bf { internal struct _Node { } }
    internal struct bl { }
    internal struct bm { internal struct bn { } }
    internal struct bo { }
    internal struct bp { }
    internal struct bq { }
    internal struct cn { }
    internal struct co { }
    internal struct cp { }
    internal struct cq { }
    internal struct cr { internal struct _Node { } }
    internal struct cs { }
    internal struct ct { }
    internal struct db { internal struct const_iterator { } }
    internal struct dd { }
    internal struct dg { }
    internal struct di { }
    internal struct dj { internal struct _Node { } }
    internal struct dk { }
    internal struct dr { internal struct const_iterator { } internal struct iterator { } }
    internal struct dt { }
    internal struct du { }
    internal struct dw { internal struct _Node { } }
    internal struct dy { }
    /// <summary>
    /// An empty struct, unlike the standard C++ std::exception, which has a virtual destructor and
    /// what(), so its size and layout here do not match the native object.
    /// </summary>
    internal struct exception { }
    internal struct forward_iterator_tag { }
    /// <summary>
    /// Empty here, unlike the standard C++ std::ios_base, which holds stream format flags, state
    /// and locale, so it gives no native layout.
    /// </summary>
    internal struct ios_base { }
    internal struct k { }
    internal struct l { }
    internal struct n { }
    internal struct o { }
    internal struct p { }
}

internal struct ComponentRegistry { }
internal struct HINSTANCE__ { }
internal struct LoadFailedException { }
internal struct _EXCEPTION_POINTERS { }
internal struct _s__ThrowInfo { }
internal struct ei { }
