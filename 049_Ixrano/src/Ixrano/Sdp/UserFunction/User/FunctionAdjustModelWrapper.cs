/*
 * Wraps a native function-adjust model for a view. Each Show method passes the selected product,
 * user function or category pointer to the native model through Module1, then refreshes that
 * model, which fills FunctionAdjustProperties. PerformAdjustment finds a property by name and
 * passes its stored native Adjust pointer back to Module1. FunctionAdjustProperty only carries the
 * values and the pointer it was given, with no setters outside the class.
 */
using System;
using System.Collections.ObjectModel;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.UserFunction.User
{
    /// <summary>
    /// One adjustment offered for the selection, with the native uf.usr.FunctionAdjust behind it.
    /// </summary>
    public class FunctionAdjustProperty
    {
        public FunctionAdjustProperty(string name, string description, bool isFunctionModeAvailable, string status, IntPtr adjust)
        {
            Name = name;
            Description = description;
            IsFunctionModeAvailable = isFunctionModeAvailable;
            Status = status;
            Adjust = adjust;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public bool IsFunctionModeAvailable { get; private set; }

        public string Status { get; private set; }

        public IntPtr Adjust { get; private set; }
    }

    /// <summary>
    /// Model wrapper of the function adjust view. A selection is handed to the native
    /// FunctionAdjustModel, whose update fills FunctionAdjustProperties.
    /// </summary>
    public class FunctionAdjustModelWrapper : ModelWrapper
    {
        /// <summary>
        /// Readonly and exposed only through a getter, so view bindings always see the same
        /// collection instance and only its items change.
        /// </summary>
        private readonly ObservableCollection<FunctionAdjustProperty> _functionAdjustProperties = new ObservableCollection<FunctionAdjustProperty>();

        public ObservableCollection<FunctionAdjustProperty> FunctionAdjustProperties
        {
            get { return _functionAdjustProperties; }
        }

        public unsafe void ShowProductFunctionAdjustFor(IntPtr product)
        {
            // The selection is passed in first because the refresh on the next line runs on
            // whatever the model last had selected.
            Module1.SelectFunctionAdjustProduct((uf.usr.FunctionAdjustModel*)_receiver, (void*)product);
            Module1.RefreshFunctionAdjustModel((uf.usr.FunctionAdjustModel*)_receiver);
        }

        public unsafe void ShowFunctionAdjustFor(IntPtr userFunction)
        {
            Module1.SelectFunctionAdjustUserFunction((uf.usr.FunctionAdjustModel*)_receiver, (uf.IUserFunction*)userFunction);
            Module1.RefreshFunctionAdjustModel((uf.usr.FunctionAdjustModel*)_receiver);
        }

        public unsafe void ShowUserFunctionCategoryAdjustFor(IntPtr category)
        {
            Module1.SelectFunctionAdjustCategory((uf.usr.FunctionAdjustModel*)_receiver, (uf.IUserFunctionCategory*)category);
            Module1.RefreshFunctionAdjustModel((uf.usr.FunctionAdjustModel*)_receiver);
        }

        /// <summary>
        /// Runs the guided method of the named adjustment; an unknown name does nothing.
        /// </summary>
        public unsafe void PerformAdjustment(string name)
        {
            // This is a linear search where the first match wins. If two properties are both named
            // "X", only the first one's Adjust is applied.
            foreach (FunctionAdjustProperty property in _functionAdjustProperties)
            {
                // The == comparison is ordinal and case-sensitive, so "x" does not match "X".
                // Without a match the loop ends and no native call is made.
                if (property.Name == name)
                {
                    Module1.ApplyFunctionAdjust((uf.usr.FunctionAdjust*)property.Adjust);
                    return;
                }
            }
        }
    }
}
