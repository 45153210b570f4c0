using System;
using Ixrano.Sdp.EventBroker;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.UserFunction.User
{
    /// <summary>
    /// The description texts of a user function.
    /// </summary>
    public class UserFunctionInfo
    {
        public string PurposePresentation { get; set; }

        public string ExplanationPresentation { get; set; }
    }

    /// <summary>
    /// Model wrapper of the user function description view.
    /// </summary>
    public class UserFunctionDescModelWrapper : ModelWrapper
    {
        /// <summary>
        /// Reads the texts of the user function (a native uf.IUserFunction) the event carries.
        /// </summary>
        public unsafe UserFunctionInfo UserFunctionSelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            uf.IUserFunction* userFunction = (uf.IUserFunction*)e.Value;
            UserFunctionInfo info = new UserFunctionInfo();
            info.PurposePresentation = Module1.ToManagedString(Module1.GetUserFunctionPurpose(userFunction));
            info.ExplanationPresentation = Module1.ToManagedString(Module1.GetUserFunctionExplanation(userFunction));
            return info;
        }
    }

    /// <summary>
    /// The description text of a user function category.
    /// </summary>
    public class UserFunctionCategoryInfo
    {
        public string PurposePresentation { get; set; }
    }

    /// <summary>
    /// Model wrapper of the user function category description view.
    /// </summary>
    public class UserFunctionCategoryDescModelWrapper : ModelWrapper
    {
        /// <summary>
        /// Reads the text of the category (a native uf.IUserFunctionCategory) the event carries.
        /// </summary>
        public unsafe UserFunctionCategoryInfo UserFunctionCategorySelectionChanged(object sender, GenericEventArgs<IntPtr> e)
        {
            UserFunctionCategoryInfo info = new UserFunctionCategoryInfo();
            info.PurposePresentation = Module1.ToManagedString(Module1.GetUserFunctionCategoryPurpose((uf.IUserFunctionCategory*)e.Value));
            return info;
        }
    }
}
