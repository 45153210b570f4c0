// Stands for the native user framework UserFramework2 (C++ half of the C++/CLI parts, not in the
// commit) as far as the managed presenters and models of part 033 use it: the presenter and model
// bases, the receiver, presenter and workspace interfaces, and the service controller a model
// reports a finished action to. The native presenters (Module1) hold pointers to these types.
using System;
using Ixrano.Sdp.UserFramework;
using Ixrano.Sdp.UserFramework.UI;

namespace UserFramework2
{
    /// <summary>Receives the service calls of a presenter: the model of a screen.</summary>
    public interface IReceiver
    {
    }

    /// <summary>The UI logic of one screen of a business component.</summary>
    public interface IPresenter
    {
        string Name { get; }

        string BCName { get; }

        string ServiceName { get; }
    }

    /// <summary>The window a presenter's view is shown in.</summary>
    public interface IWorkspace
    {
    }

    /// <summary>Follows the service a model runs; a model reports here when its action is done.</summary>
    public class ServiceController
    {
        public event EventHandler<EventArgs> ActionDone;

        public void ActionCompleted(object result)
        {
            EventHandler<EventArgs> handler = ActionDone;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}

namespace UserFramework2.Presenter
{
    public abstract class PresenterBase : IPresenter
    {
        private readonly string _name;
        private readonly string _bcName;
        private readonly string _serviceName;

        protected PresenterBase()
            : this(null, "Product", null)
        {
        }

        protected PresenterBase(string name, string bcName, string serviceName)
        {
            _name = name;
            _bcName = bcName;
            _serviceName = serviceName;
        }

        public string Name
        {
            get { return _name; }
        }

        public string BCName
        {
            get { return _bcName; }
        }

        public string ServiceName
        {
            get { return _serviceName; }
        }
    }

    public abstract class PPIProgramRebuildPresenter : PresenterBase
    {
    }

    public abstract class PpiActivationPresenterWithOutRebuildText : PresenterBase
    {
    }
}

namespace UserFramework2.PPI
{
    public abstract class ModelBase : IReceiver
    {
        protected IPresenter presenter;
        protected IModelWrapper modelWrapper;
        private readonly ServiceController _serviceController = new ServiceController();

        protected ModelBase()
        {
        }

        protected ModelBase(IPresenter presenter, IModelWrapper modelWrapper)
        {
            this.presenter = presenter;
            this.modelWrapper = modelWrapper;
        }

        public ServiceController ServiceController
        {
            get { return _serviceController; }
        }

        /// <summary>A text of the presenter's business component, from its UI resources.</summary>
        protected string GetString(string key)
        {
            return UIResources.Get<string>(presenter == null ? "Product" : presenter.BCName, key);
        }
    }
}

namespace UserFramework2.PPI
{
    public abstract class PPIProgramRebuild : ModelBase
    {
        protected PPIProgramRebuild(IPresenter presenter, IModelWrapper modelWrapper)
            : base(presenter, modelWrapper)
        {
        }
    }
}

namespace UserFramework2.Presenter
{
    /// <summary>A model whose activation text follows the current rebuild of the product.</summary>
    public abstract class PpiModelForActivation : PPI.ModelBase
    {
        protected PpiModelForActivation(IPresenter presenter, IModelWrapper modelWrapper)
            : base(presenter, modelWrapper)
        {
        }

        protected virtual void UpdateRebuildText()
        {
        }
    }
}
