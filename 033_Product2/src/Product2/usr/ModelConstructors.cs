using Ixrano.Sdp.Product.User;
using Ixrano.Sdp.UserFramework;
using UserFramework2;
using UserFramework2.PPI;
using UserFramework2.Presenter;

namespace Product2.usr
{
    public partial class VehicleStatusPresenter
    {
        public VehicleStatusPresenter(string name, string bcName, string serviceName)
            : base(name, bcName, serviceName)
        {
        }

        /// <summary>Each call returns a new model for the given wrapper.</summary>
        public IReceiver CreateVehicleStatusReceiver(IModelWrapper modelWrapper)
        {
            return new VehicleStatusModel(this, modelWrapper);
        }
    }

    partial class VehicleStatusModel
    {
        public VehicleStatusModel(IPresenter presenter, IModelWrapper modelWrapper)
            : base(presenter, modelWrapper)
        {
        }
    }

    partial class ProductDescPresenter
    {
        private ProductDescModel productDescModel;
    }

    /// <summary>The product description model.</summary>
    class ProductDescModel : ModelBase
    {
        public ProductDescModel(IPresenter presenter, IModelWrapper modelWrapper)
            : base(presenter, modelWrapper)
        {
        }
    }

    /// <summary>The vehicle identification model.</summary>
    class VehicleIdentificationModel : ModelBase
    {
        public VehicleIdentificationModel(IPresenter presenter, IModelWrapper modelWrapper)
            : base(presenter, modelWrapper)
        {
        }
    }

    partial class AdjustablePropertiesModel
    {
        private Diagnostics2.IServer server;

        /// <summary>
        /// The adjust sequence runs when the view asks for the adjust, after the view has shown its
        /// progress; a spare-part adaptation starts when the view asks for it.
        /// </summary>
        public AdjustablePropertiesModel(IPresenter presenter, IModelWrapper modelWrapper)
            : base(presenter, modelWrapper)
        {
            ((AdjustablePropertiesModelWrapper)modelWrapper).AdjustRequested += delegate
            {
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new System.Action(RunAdjustProductSequence));
            };
            ((AdjustablePropertiesModelWrapper)modelWrapper).SparepartAdaptRequested += delegate
            {
                RunSparePartAdaptSequence();
            };
        }
    }

    partial class ElRelatedFpcModel
    {
        private string navPath;

        public ElRelatedFpcModel(IPresenter presenter, IModelWrapper modelWrapper)
            : base(presenter, modelWrapper)
        {
        }
    }

    partial class SopsRevisionModel
    {
        private string navPath;
    }

    partial class SpecViewLocalRebuildModel
    {
        public SpecViewLocalRebuildModel(IPresenter presenter, IModelWrapper modelWrapper)
            : base(presenter, modelWrapper)
        {
        }
    }

    unsafe partial class ProgramRebuildModel
    {
        /// <summary>The native rebuild of the product the texts are read from; null until one is chosen.</summary>
        protected Product2.ent.ProductRebuild* productRebuild;

        public ProgramRebuildModel(IPresenter presenter, IModelWrapper modelWrapper)
            : base(presenter, modelWrapper)
        {
        }

        /// <summary>Puts the guided rebuild view back to its first state: no step marked, cancel allowed.</summary>
        protected void ResetModelWrapper(IModelWrapper wrapper)
        {
            GuidedProgramRebuildModelWrapper guided = (GuidedProgramRebuildModelWrapper)wrapper;
            for (int i = 0; i < guided.StepList.Count; i++)
            {
                guided.ClearStep(i);
            }
            guided.EnableCancelButton();
        }
    }

    partial class GuidedProgramRebuildModel
    {
        public GuidedProgramRebuildModel(IPresenter presenter, IModelWrapper modelWrapper)
            : base(presenter, modelWrapper)
        {
        }

        /// <summary>Starts the guided rebuild at its first step.</summary>
        private void StartGuidedRebuild()
        {
            GuidedProgramRebuildModelWrapper guided = (GuidedProgramRebuildModelWrapper)modelWrapper;
            guided.Initialized();
            if (guided.StepList.Count > 0)
            {
                guided.SelectStep(0);
            }
        }
    }
}
