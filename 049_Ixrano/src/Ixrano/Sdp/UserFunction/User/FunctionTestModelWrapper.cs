using System;
using System.Collections.ObjectModel;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.UserFunction.User
{
    /// <summary>
    /// One function test of the selected user function, with the guided method that runs it.
    /// </summary>
    public class FunctionItem
    {
        public FunctionItem(string name, string purpose, string explanation, string procedure, IntPtr guidedMethod)
        {
            Name = name;
            Purpose = purpose;
            Explanation = explanation;
            Procedure = procedure;
            GuidedMethod = guidedMethod;
        }

        public string Name { get; private set; }

        public string Purpose { get; private set; }

        public string Explanation { get; private set; }

        public string Procedure { get; private set; }

        /// <summary>The native uf.ent.GuidedMethod the test runs.</summary>
        public IntPtr GuidedMethod { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Model wrapper of the function test view. The native FunctionTestModel fills
    /// CurrentFunctionTests for the selected user function and reports through Initialized.
    /// </summary>
    public class FunctionTestModelWrapper : ModelWrapper
    {
        private readonly ObservableCollection<FunctionItem> _currentFunctionTests = new ObservableCollection<FunctionItem>();

        public ObservableCollection<FunctionItem> CurrentFunctionTests
        {
            get { return _currentFunctionTests; }
        }

        public string GetPurposeFor(FunctionItem item)
        {
            return item.Purpose;
        }

        public string GetExplanationFor(FunctionItem item)
        {
            return item.Explanation;
        }

        public string GetProcedureFor(FunctionItem item)
        {
            return item.Procedure;
        }

        /// <summary>
        /// Runs the guided method of the test through the native model.
        /// </summary>
        public unsafe void StartFunctionTest(FunctionItem item)
        {
            Module1.ApplyGuidedMethodAdjust((uf.usr.FunctionTestModel*)_receiver, (uf.ent.GuidedMethod*)item.GuidedMethod);
        }

        /// <summary>
        /// Called by the native model once it is set up for its service and view.
        /// </summary>
        public void Initialized()
        {
            NotifyPropertyChanged("CurrentFunctionTests");
        }
    }
}
