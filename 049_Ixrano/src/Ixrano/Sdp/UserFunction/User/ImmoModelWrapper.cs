using System;
using System.Collections.ObjectModel;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.UserFunction.User
{
    /// <summary>
    /// One immobilizer setting: Name and Status are resource keys, unless the row has an adjust
    /// button, whose Adjustment is the native uf.usr.Adjustment it runs.
    /// </summary>
    public class ImmoProperties
    {
        public ImmoProperties(string name, string status, string description, bool isVisibleButton, IntPtr adjustment)
        {
            Name = name;
            Status = status;
            Description = description;
            IsVisibleButton = isVisibleButton;
            Adjustment = adjustment;
        }

        public string Name { get; private set; }

        public string Status { get; private set; }

        public string Description { get; private set; }

        public bool IsVisibleButton { get; private set; }

        public IntPtr Adjustment { get; private set; }
    }

    /// <summary>
    /// Model wrapper of the immobilizer dialog; the native ImmoModel fills ImmoProperties.
    /// </summary>
    public class ImmoModelWrapper : ModelWrapper
    {
        private readonly ObservableCollection<ImmoProperties> _immoProperties = new ObservableCollection<ImmoProperties>();

        public ObservableCollection<ImmoProperties> ImmoProperties
        {
            get { return _immoProperties; }
        }

        /// <summary>
        /// Runs the guided method of the named setting's adjustment; an unknown name does nothing.
        /// </summary>
        public unsafe void PerformAdjustment(string name)
        {
            foreach (ImmoProperties property in _immoProperties)
            {
                if (property.Name == name && property.Adjustment != IntPtr.Zero)
                {
                    // An Adjustment keeps its guided method where a FunctionAdjust does.
                    Module1.ApplyFunctionAdjust((uf.usr.FunctionAdjust*)property.Adjustment);
                    return;
                }
            }
        }

        /// <summary>
        /// Clears the native model and has it read the immobilizer status again.
        /// </summary>
        public unsafe void UpdateView()
        {
            _immoProperties.Clear();
            Module1.ResetImmoModel((uf.usr.ImmoModel*)_receiver);
        }
    }

    /// <summary>
    /// Model wrapper of the ImmoLAS presenter, which has no view.
    /// </summary>
    public class ImmoLASModelWrapper : ModelWrapper
    {
    }
}
