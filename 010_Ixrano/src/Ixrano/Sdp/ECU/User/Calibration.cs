using System;
using ecu.ent;

namespace Ixrano.Sdp.ECU.User
{
    /// <summary>
    /// This class wrappers guided methods as calibrations. 
    /// </summary>
    public class Calibration : Adjustable
    {
        /// <summary>
        /// A guided method.
        /// </summary>
        unsafe private GuidedMethod* _calibration;

        /// <summary>
        /// Calibration name.
        /// </summary>
        private string _name;

        /// <summary>
        /// Calibration name presentation.
        /// </summary>
        private string _namePresentation;

        /// <summary>
        /// Calibration explanation.
        /// </summary>
        private string _explanation;

        /// <summary>
        /// Calibration purpose.
        /// </summary>
        private string _purpose;

        /// <summary>
        /// Calibration procedure.
        /// </summary>
        private string _procedure;

        /// <summary>
        /// Calibration description.
        /// </summary>
        private string _description;

        /// <summary>
        /// Initializes a new instance of the <see cref="Calibration"/> class.
        /// </summary>
        /// <param name="calibration">GuidedMethod.</param>
        unsafe public Calibration(GuidedMethod* calibration)
        {
            // The guided method is read from the native side once, here. Later changes on the
            // native side are not reflected in these strings.
            _calibration = calibration;

            std.MemoryBlock* name = Module1.GetName(Module1.GetGuidedMethodType(calibration));
            // The name comes from a memory block with an explicit size. The other texts are read
            // as char arrays with a length.
            _name = Module1.ToManagedString(Module1.GetData(name), Module1.GetSize(name));

            std.ArrayBuffer* reference = Module1.GetReference(Module1.GetGuidedMethodType(_calibration));
            uint referenceLength = Module1.GetLength(reference);
            char* referenceChars = Module1.GetChars(reference);
            // The length is unsigned on the native side but the string constructor takes an int,
            // so anything above int.MaxValue is rejected and not allowed to wrap to a negative
            // count.
            if (referenceLength > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
            }
            _namePresentation = new string(referenceChars, 0, (int)referenceLength);

            std.ArrayBuffer* purpose = Module1.GetPurpose(Module1.GetGuidedMethodType(_calibration));
            uint purposeLength = Module1.GetLength(purpose);
            char* purposeChars = Module1.GetChars(purpose);
            if (purposeLength > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
            }
            _purpose = new string(purposeChars, 0, (int)purposeLength);

            std.ArrayBuffer* procedure = Module1.GetProcedure(Module1.GetGuidedMethodType(_calibration));
            uint procedureLength = Module1.GetLength(procedure);
            char* procedureChars = Module1.GetChars(procedure);
            if (procedureLength > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
            }
            _procedure = new string(procedureChars, 0, (int)procedureLength);

            std.ArrayBuffer* explanation = Module1.GetExplanation(Module1.GetGuidedMethodType(_calibration));
            uint explanationLength = Module1.GetLength(explanation);
            char* explanationChars = Module1.GetChars(explanation);
            if (explanationLength > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
            }
            _explanation = new string(explanationChars, 0, (int)explanationLength);
        }

        /// <summary>
        /// Starts guide.
        /// </summary>
        unsafe public void startGuide()
        {
            // Starting the guide uses the current pointer, which the GuidedMethod setter may have
            // replaced, while the texts keep the values read at construction.
            Module1.Start(Module1.GetGuidedMethodType(_calibration));
        }

       /// <summary>
        /// Gets the name id of the Calibration.
        /// </summary>
        public override string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

       /// <summary>
        /// Gets the name presentation. This is the text presented to the user.
       /// </summary>
        public override string NamePresentation
        {
            get { return this._namePresentation; }

            set 
            {
                this._namePresentation = value;
            }
        }

        /// <summary>
        /// Gets the Purpose of the Calibration. This is the text presented to the user.
        /// </summary>
        public virtual string Purpose
        {
            get { return this._purpose; }
        }

        /// <summary>
        /// Gets the Procedure of the Calibration. This is the text presented to the user.
        /// </summary>
        public virtual string Procedure
        {
            get { return this._procedure; }
        }

        /// <summary>
        /// Gets the Explanation of the Calibration. This is the text presented to the user.
        /// </summary>
        public virtual string Explanation
        {
            get { return this._explanation; }
        }

        /// <summary>
        /// Gets or sets GuidedMethod values.
        /// </summary>
        unsafe public GuidedMethod* GuidedMethod
        {
            get { return this._calibration; }
            set { this._calibration = value; }
        }
    }
}
