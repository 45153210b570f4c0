using System;
using System.Collections.Generic;
using Ixrano.Sdp.Ecu.Facade;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// What the current step shows and drives: its pictures, IO read/activate, specific services,
    /// read results, IO record session, user inputs, read progress, operational data and SOPS
    /// properties, with the information of its guide. Each part reads its own definition from the
    /// step.
    /// </summary>
    public class StepContent : IDisposable
    {
        public StepContent(GuidedMethodModelWrapper model)
        {
            Picture = new StepPicture(model);
            DynPicture = new DynamicPicture(model);
            IOReadActivateHandler = new IOReadActivateHandler(model);
            SpecificServiceHandler = new SpecificServiceHandler(model);
            ReadResultHandler = new ReadResultHandler(model);
            IORecordSessionHandler = new IORecordSessionHandler(model);
            VariablePresentation = new VariablePresentation();
            OperationalDataHandler = new OperationalDataHandler(model);
            SopsPropertiesHandler = new SopsPropertiesHandler { Properties = new List<IProperty>(), IsEmpty = true };
            ReadStep(model);
        }

        /// <summary>
        /// The guide's information, the step's user inputs (with the ranges of the specific services
        /// they are for) and its read progress, which starts reading.
        /// </summary>
        private unsafe void ReadStep(GuidedMethodModelWrapper model)
        {
            GuidedMethods.Entities.StepContent* step = model.CurrentStep;
            if (step == null)
            {
                return;
            }
            GmFramework.GuidedMethod* guide = Module1.StepContent_GetGuidedMethod(step);
            if (guide != null)
            {
                GuideInformation = GuideInformation.Parse(guide);
            }
            for (int i = 0; i < Module1.StepContent_GetUserInputCount(step); i++)
            {
                VariablePresentation.Variables.Add(UserInput.Create(Module1.StepContent_GetUserInput(step, i), SpecificServiceHandler.SpecificServices));
            }
            GuidedMethods.Entities.ReadProgressDefinition* progress = Module1.GetReadProgress(step);
            if (progress != null)
            {
                ReadProgressHandler = ReadProgressHandler.Read(model, progress);
            }
        }

        public GuideInformation GuideInformation { get; private set; }

        /// <summary>The user inputs of the step.</summary>
        public VariablePresentation VariablePresentation { get; private set; }

        /// <summary>The read progress of the step; null when it reads none.</summary>
        public ReadProgressHandler ReadProgressHandler { get; private set; }

        public OperationalDataHandler OperationalDataHandler { get; private set; }

        public SopsPropertiesHandler SopsPropertiesHandler { get; private set; }

        public StepPicture Picture { get; private set; }

        public DynamicPicture DynPicture { get; private set; }

        public IOReadActivateHandler IOReadActivateHandler { get; private set; }

        public SpecificServiceHandler SpecificServiceHandler { get; private set; }

        public ReadResultHandler ReadResultHandler { get; private set; }

        public IORecordSessionHandler IORecordSessionHandler { get; private set; }

        /// <summary>
        /// True when the step has nothing to show besides its texts.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return Picture.IsEmpty && DynPicture.IsEmpty && IOReadActivateHandler.IsEmpty
                    && SpecificServiceHandler.IsEmpty && ReadResultHandler.IsEmpty && IORecordSessionHandler.IsEmpty
                    && VariablePresentation.Variables.Count == 0 && ReadProgressHandler == null
                    && OperationalDataHandler.IsEmpty && SopsPropertiesHandler.IsEmpty;
            }
        }

        public void Dispose()
        {
            if (ReadProgressHandler != null)
            {
                ReadProgressHandler.Release();
            }
            SopsPropertiesHandler.Dispose();
            IORecordSessionHandler.Dispose();
            ReadResultHandler.Dispose();
            SpecificServiceHandler.Dispose();
            IOReadActivateHandler.Dispose();
            DynPicture.Dispose();
            Picture.Dispose();
        }
    }
}
