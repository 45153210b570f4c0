/*
 * Holds a guide step's texts and the actions it allows, decoded from one integer of bit flags;
 * Read fills it from a native step through Module1. Only HasNextStep can change after
 * construction, and its setter raises a property-changed notification so bound views follow the
 * change.
 */
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// The texts of a guide step and what the technician may do from it.
    /// </summary>
    public class StepInformation : Notifiable
    {
        /// <summary>
        /// Each constant is its own bit, so flags combine by addition: a flags value of 5 (1 + 4)
        /// gives an abortable step with Next enabled and every other action off.
        /// </summary>
        private const int Abortable = 1;
        private const int Finishable = 2;
        private const int NextStep = 4;
        private const int PreviousStep = 8;
        private const int Automatic = 16;

        /// <summary>
        /// Backing field for HasNextStep, so its setter can store the value and then notify.
        /// </summary>
        private bool _hasNextStep;

        public StepInformation(string id, string namePresentation, string purpose, string explanation, string procedure, int flags)
        {
            ID = id;
            NamePresentation = namePresentation;
            Purpose = purpose;
            Explanation = explanation;
            Procedure = procedure;
            // Each test masks one bit, so bits above 16 are ignored; flags 0 turns every action
            // off.
            IsAbortable = (flags & Abortable) != 0;
            IsFinishable = (flags & Finishable) != 0;
            _hasNextStep = (flags & NextStep) != 0;
            HasPreviousStep = (flags & PreviousStep) != 0;
            IsAutomatic = (flags & Automatic) != 0;
        }

        internal static unsafe StepInformation Read(GuidedMethods.Entities.StepContent* step)
        {
            // The five texts are fetched in the constructor's parameter order, followed by the
            // flags.
            return new StepInformation(
                Module1.StepContent_GetText(step, Module1.StepText.ID),
                Module1.StepContent_GetText(step, Module1.StepText.NamePresentation),
                Module1.StepContent_GetText(step, Module1.StepText.Purpose),
                Module1.StepContent_GetText(step, Module1.StepText.Explanation),
                Module1.StepContent_GetText(step, Module1.StepText.Procedure),
                Module1.StepContent_GetFlags(step));
        }

        public string ID { get; private set; }

        public string NamePresentation { get; private set; }

        public string Purpose { get; private set; }

        public string Explanation { get; private set; }

        public string Procedure { get; private set; }

        public bool IsAbortable { get; private set; }

        public bool IsFinishable { get; private set; }

        public bool HasPreviousStep { get; private set; }

        public bool IsAutomatic { get; private set; }

        /// <summary>
        /// Whether Next may be used; a step that reads progress opens it when reading stops.
        /// </summary>
        public bool HasNextStep
        {
            get { return _hasNextStep; }
            set
            {
                // The field is stored before notifying so that listeners reading HasNextStep see
                // the new value; a notification is raised even when the value is unchanged.
                _hasNextStep = value;
                NotifyPropertyChanged("HasNextStep");
            }
        }
    }
}
