using System;
using System.Diagnostics;
using Ixrano.Sdp.ECU;
using Ixrano.Sdp.ECU.Diagnostics;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// Model wrapper of a running guided method. The native guided method model (the receiver)
    /// runs the steps; this wrapper hands the navigation on to it and, when the model notifies a
    /// changed state, takes over the current step as StepInformation and StepContent for the view.
    /// </summary>
    public class GuidedMethodModelWrapper : ModelWrapper
    {
        private StepInformation _stepInformation;
        private StepContent _stepContent;
        private bool _isGuideRunning;
        private unsafe GuidedMethods.Entities.StepContent* _currentStep;

        /// <summary>
        /// The texts and navigation flags of the current step; null before the first step.
        /// </summary>
        public StepInformation StepInformation
        {
            get { return _stepInformation; }
        }

        /// <summary>
        /// The pictures, IO handlers and results of the current step; null before the first step.
        /// </summary>
        public StepContent StepContent
        {
            get { return _stepContent; }
        }

        /// <summary>
        /// True from the start of the wizard until the guide is cancelled, exited or ends.
        /// </summary>
        public bool IsGuideRunning
        {
            get { return _isGuideRunning; }
            private set
            {
                if (_isGuideRunning != value)
                {
                    _isGuideRunning = value;
                    NotifyPropertyChanged("IsGuideRunning");
                }
            }
        }

        /// <summary>
        /// The native step the native model stands at; null before the first step.
        /// </summary>
        internal unsafe GuidedMethods.Entities.StepContent* CurrentStep
        {
            get { return _currentStep; }
        }

        private unsafe GuidedMethods.usr.GuidedMethodModel* Model
        {
            get { return (GuidedMethods.usr.GuidedMethodModel*)_receiver; }
        }

        /// <summary>
        /// Goes on to the next step, only while the current step allows it.
        /// </summary>
        public unsafe void GoToNextStep()
        {
            if (_stepInformation != null && _stepInformation.HasNextStep && Model != null)
            {
                Module1.GuidedMethodModel_Next(Model);
            }
        }

        /// <summary>
        /// Goes back to the previous step, only while the current step allows it.
        /// </summary>
        public unsafe void GoToPreviousStep()
        {
            if (_stepInformation != null && _stepInformation.HasPreviousStep && Model != null)
            {
                Module1.GuidedMethodModel_Previous(Model);
            }
        }

        /// <summary>
        /// Cancels the running guide.
        /// </summary>
        public unsafe void CancelGuide()
        {
            if (!IsGuideRunning)
            {
                return;
            }
            if (Model != null)
            {
                Module1.GuidedMethodModel_Cancel(Model);
            }
            EndGuide();
        }

        /// <summary>
        /// Finishes the guide at a step that may be finished.
        /// </summary>
        public unsafe void ExitGuide()
        {
            if (!IsGuideRunning)
            {
                return;
            }
            if (Model != null)
            {
                Module1.GuidedMethodModel_Exit(Model);
            }
            EndGuide();
        }

        /// <summary>
        /// Called when a condition of the guide no longer holds (for example IO activation became
        /// forbidden): the guide is cancelled. affect tells whether the condition still holds.
        /// </summary>
        public void ConditionCancelAffect(bool affect)
        {
            TraceSources.Guide.TraceEvent(TraceEventType.Information, 1, "Guide cancelled by condition [Affect: {0}]", affect);
            CancelGuide();
        }

        /// <summary>
        /// Creates a reader of one IO on the server the current step reads it from; null when no
        /// server of the step serves the IO.
        /// </summary>
        public IIOReader CreateIOReader(IIOService ioService)
        {
            if (ioService == null || _stepContent == null || _stepContent.IOReadActivateHandler == null)
            {
                return null;
            }
            IServer server = _stepContent.IOReadActivateHandler.GetServerFor(ioService);
            if (server == null)
            {
                return null;
            }
            IIOReader reader = NativeInterface.GetECUFactory().CreateIOReader(server);
            reader.Add(new string[] { ioService.Name });
            return reader;
        }

        /// <summary>
        /// Started by the native model when the guide of the given type starts. The view closes on
        /// every change of IsGuideRunning, so the start is not announced: only the end is.
        /// </summary>
        internal unsafe void StartWizard(GuidedMethods.IGuidedMethodType* type)
        {
            TraceSources.Guide.TraceEvent(TraceEventType.Verbose, 1, "Guide started");
            _isGuideRunning = true;
        }

        /// <summary>
        /// Called by the native model when the current step has done its work.
        /// </summary>
        internal void Call()
        {
            UpdateStep();
        }

        /// <summary>
        /// Called by the native model after a request. A changed state brings a new step (or the
        /// end of the guide); an exception is traced.
        /// </summary>
        internal unsafe void Notify(bool changedState, Errors.IBaseException* e)
        {
            if (e != null)
            {
                TraceSources.Guide.TraceEvent(TraceEventType.Error, 1, "Guided method request failed");
            }
            if (changedState)
            {
                UpdateStep();
            }
        }

        /// <summary>
        /// The value of the named variable of the current step's user inputs, handed to the native
        /// model; null when the step holds no such variable.
        /// </summary>
        internal unsafe cf.IVariable* GetVariable(std.ComparableKey* type, std.ComparableKey* name)
        {
            if (_currentStep == null)
            {
                return null;
            }
            return Module1.StepContent_GetVariable(_currentStep, type, name);
        }

        /// <summary>
        /// Takes over the step the native model now stands at. No step means the guide has ended:
        /// the last step stays, since the view still reads it while it closes.
        /// </summary>
        private unsafe void UpdateStep()
        {
            GuidedMethods.Entities.StepContent* step = Model != null ? Module1.GuidedMethodModel_GetCurrentStep(Model) : null;
            if (step == null)
            {
                EndGuide();
                return;
            }
            SetStep(step, StepInformation.Read(step));
        }

        internal unsafe void SetStep(GuidedMethods.Entities.StepContent* step, StepInformation information)
        {
            StepContent old = _stepContent;
            _currentStep = step;
            _stepInformation = information;
            _stepContent = step != null ? new StepContent(this) : null;
            if (old != null)
            {
                old.Dispose();
            }
            NotifyPropertyChanged("StepInformation");
            NotifyPropertyChanged("StepContent");
        }

        private void EndGuide()
        {
            IsGuideRunning = false;
        }

        public override void ViewClosing()
        {
            CancelGuide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _stepContent != null)
            {
                _stepContent.Dispose();
                _stepContent = null;
            }
        }
    }
}
