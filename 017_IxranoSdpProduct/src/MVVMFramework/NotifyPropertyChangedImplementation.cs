namespace Ixrano.Sdp.MVVMFramework
{
    /// <summary>
    /// Base of services and view parts that only announce changes: PropertyChanged,
    /// OnPropertyChanged(() => Property) and Dispose come from BindableObjectBase.
    /// </summary>
    public abstract class NotifyPropertyChangedImplementation : BindableObjectBase
    {
    }
}

namespace Ixrano.Sdp.MVVMFramework.Model
{
    /// <summary>
    /// Marks the enterprise objects that views bind to.
    /// </summary>
    public interface IModel
    {
    }
}

namespace Ixrano.Sdp.MVVMFramework.Domain
{
    /// <summary>
    /// Marks the objects read from the resource database.
    /// </summary>
    public interface IResourceObject
    {
    }
}
