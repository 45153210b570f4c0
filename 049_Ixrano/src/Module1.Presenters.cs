/*
 * Connects managed code to native user-function objects through raw pointers. Each Create*Receiver
 * method allocates a fixed-size native block, builds a model in it from a presenter and a managed
 * model wrapper, and returns it as a receiver. The matching Create*ModelWrapper methods supply
 * those wrappers as new managed objects. Accessors read fields at fixed byte offsets inside native
 * objects. The name and service lookups, and the adjust runs, follow a method pointer stored at
 * offset 4 through ReadMethodType. One manager instance is created on first request and cached in
 * userFunctionMgrInstance.
 */
using System;
using System.Runtime.InteropServices;
using std;
using System.Windows;
using Ixrano.Sdp.UserFunction.User;

    #region wrapper

    internal partial class Module1
    {
        internal static unsafe void ConnectReceiver(ufw.IReceiver* receiver, StdBaseView* serviceName, StdBaseView* uiName)
        {
        }

        /// <summary>
        /// Builds a new managed string from the characters WideCStr exposes for the view, so the
        /// result does not depend on the native view staying alive.
        /// </summary>
        internal static unsafe string ToManagedString(StdStringView* s)
        {
            return new string(WideCStr(s));
        }

        /// <summary>
        /// Same as ToManagedString but reads the text through CStr instead of WideCStr.
        /// </summary>
        internal static unsafe string ToManagedStringFromUnicode(StdBaseView* s)
        {
            return new string(CStr(s));
        }

        /// <summary>
        /// Does not read or copy anything. It returns an interior pointer 68 bytes into the
        /// presenter, so the view is only usable while the presenter lives.
        /// </summary>
        internal static unsafe StdBaseView* GetPresenterNameRef(ufw.Presenter* presenter)
        {
            return (StdBaseView*)((byte*)presenter + 68);
        }

        /// <summary>
        /// Interior pointer 40 bytes into the presenter, with the same lifetime rule as
        /// GetPresenterNameRef.
        /// </summary>
        internal static unsafe StdBaseView* GetPresenterServiceRef(ufw.Presenter* presenter)
        {
            return (StdBaseView*)((byte*)presenter + 40);
        }

        /// <summary>
        /// Interior pointer 12 bytes into the presenter, with the same lifetime rule as
        /// GetPresenterNameRef.
        /// </summary>
        internal static unsafe StdBaseView* GetPresenterTitleRef(ufw.Presenter* presenter)
        {
            return (StdBaseView*)((byte*)presenter + 12);
        }

        internal static unsafe ufw.IReceiver* CreateCategoryDescReceiver(uf.usr.UfCategoryDescriptionPresenter* presenter, Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
        {
            // Reserves 80 bytes of native memory. A null result is passed straight back to the
            // caller as a null receiver, with no exception.
            uf.usr.UserFunctionCategoryDescModel* model = (uf.usr.UserFunctionCategoryDescModel*)@new(80u);
            if (model == null)
            {
                return null;
            }
            try
            {
                return (ufw.IReceiver*)ConstructCategoryDescModel(model, (ufw.IPresenter*)presenter, modelWrapper);
            }
            catch
            {
                // Frees the block if construction throws, so a failed build does not leak it, then
                // rethrows the same exception. On success the returned receiver owns the block.
                delete(model);
                throw;
            }
        }

        internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateCategoryDescModelWrapper(uf.usr.UfCategoryDescriptionPresenter* presenter)
        {
            return new UserFunctionCategoryDescModelWrapper();
        }

        internal static unsafe ufw.IReceiver* CreateDescReceiver(uf.usr.UfDescriptionPresenter* presenter, Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
        {
            uf.usr.UserFunctionDescModel* model = (uf.usr.UserFunctionDescModel*)@new(80u);
            if (model == null)
            {
                return null;
            }
            try
            {
                return (ufw.IReceiver*)ConstructDescModel(model, (ufw.IPresenter*)presenter, modelWrapper);
            }
            catch
            {
                delete(model);
                throw;
            }
        }

        internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateDescModelWrapper(uf.usr.UfDescriptionPresenter* presenter)
        {
            return new UserFunctionDescModelWrapper();
        }

        /// <summary>
        /// Always clears the model's data first. It then fetches new data only when the int at byte
        /// offset 420 is positive, so a value of 0 or below leaves the model empty.
        /// </summary>
        internal static unsafe void ResetImmoModel(uf.usr.ImmoModel* model)
        {
            ClearImmoModelData(model);
            if (*(int*)((byte*)model + 420) > 0)
            {
                RequestImmoModelData(model);
            }
        }

        internal static unsafe ufw.IReceiver* CreateImmoReceiver(uf.usr.ImmoPresenter* presenter, Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
        {
            // The Immo model needs a larger block (456 bytes) than the 80 used for the description
            // and function-test models. It follows the same rules: null on allocation failure, and
            // freed on a constructor exception.
            uf.usr.ImmoModel* model = (uf.usr.ImmoModel*)@new(456u);
            if (model == null)
            {
                return null;
            }
            try
            {
                return (ufw.IReceiver*)ConstructImmoModel(model, (ufw.IPresenter*)presenter, modelWrapper);
            }
            catch
            {
                delete(model);
                throw;
            }
        }

        internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateImmoModelWrapper(uf.usr.ImmoPresenter* presenter)
        {
            return new ImmoModelWrapper();
        }

        internal static unsafe StdStringView* GetAdjustmentName(uf.usr.Adjustment* adjustment)
        {
            // Reads the method pointer stored 4 bytes into the adjustment, resolves it with
            // ReadMethodType, and returns that method's name view. The FunctionAdjust helpers
            // below use the same offset and the same resolution step.
            return GetGuidedMethodName(ReadMethodType(*(uf.ent.GuidedMethod**)((byte*)adjustment + 4)));
        }

        internal static unsafe StdBaseView* GetAdjustmentServiceName(uf.usr.Adjustment* adjustment)
        {
            return GetGuidedMethodServiceName(ReadMethodType(*(uf.ent.GuidedMethod**)((byte*)adjustment + 4)));
        }

        internal static unsafe StdStringView* GetFunctionAdjustName(uf.usr.FunctionAdjust* adjust)
        {
            return GetGuidedMethodName(ReadMethodType(*(uf.ent.GuidedMethod**)((byte*)adjust + 4)));
        }

        internal static unsafe StdBaseView* GetFunctionAdjustServiceName(uf.usr.FunctionAdjust* adjust)
        {
            return GetGuidedMethodServiceName(ReadMethodType(*(uf.ent.GuidedMethod**)((byte*)adjust + 4)));
        }

        internal static unsafe void ApplyFunctionAdjust(uf.usr.FunctionAdjust* adjust)
        {
            // Runs the guided method stored 4 bytes into the adjust object, resolved the same way
            // as the name lookups.
            RunGuidedMethod(ReadMethodType(*(uf.ent.GuidedMethod**)((byte*)adjust + 4)));
        }

        internal static unsafe void ThrowImmoLasModelException(uf.usr.ImmoLASModelException* exception)
        {
            // Each Throw* helper casts its exception to the shared base type and hands it to
            // RaiseBaseException.
            RaiseBaseException((eh.BaseException*)exception);
        }

        internal static unsafe void ThrowImmoModelException(uf.usr.ImmoModelException* exception)
        {
            RaiseBaseException((eh.BaseException*)exception);
        }

        internal static unsafe uf.usr.UserFunctionMgr* GetUserFunctionMgr()
        {
            // Builds the manager only while the cache is empty, and the built manager is reused on
            // later calls. If the 8-byte allocation returns null, the cache stays null and the
            // next call tries again.
            if (userFunctionMgrInstance == null)
            {
                uf.usr.UserFunctionMgr* mgr = (uf.usr.UserFunctionMgr*)@new(8u);
                uf.usr.UserFunctionMgr* created = null;
                if (mgr != null)
                {
                    try
                    {
                        created = ConstructUserFunctionMgr(mgr);
                    }
                    catch
                    {
                        // If construction throws, the block is freed, the cache is left unchanged,
                        // and the exception propagates.
                        delete(mgr);
                        throw;
                    }
                }
                userFunctionMgrInstance = created;
            }
            return userFunctionMgrInstance;
        }

        internal static unsafe void DisposeUserFunctionMgr(uf.usr.UserFunctionMgr* mgr)
        {
        }

        internal static unsafe ufw.IBCUserService* GetBCUserService(uf.usr.UserFunctionMgr* mgr)
        {
            // Returns the pointer stored 4 bytes into the manager as-is, so a manager that holds
            // no service yields null.
            return *(ufw.IBCUserService**)((byte*)mgr + 4);
        }

        internal static unsafe void ThrowUserFunctionUserException(uf.usr.UserFunctionUserException* exception)
        {
            RaiseBaseException((eh.BaseException*)exception);
        }

        internal static unsafe ufw.IPresenter* CreateImmoLasPresenter(StdBaseView* name, StdBaseView* bcName, StdBaseView* serviceName)
        {
            uf.usr.ImmoLASPresenter* presenter = (uf.usr.ImmoLASPresenter*)@new(100u);
            if (presenter == null)
            {
                return null;
            }
            try
            {
                return (ufw.IPresenter*)ConstructImmoLasPresenter(presenter, name, bcName, serviceName);
            }
            catch
            {
                delete(presenter);
                throw;
            }
        }

        internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateImmoLasModelWrapper(uf.usr.ImmoLASPresenter* presenter)
        {
            return new ImmoLASModelWrapper();
        }

        internal static unsafe void InitializeFunctionTestWrapper(uf.usr.FunctionTestModel* model, StdBaseView* serviceName, StdBaseView* uiName)
        {
            // Treats the int at byte offset 76 as a GCHandle to the managed wrapper and signals
            // it. The cast fails with an InvalidCastException if the handle's target is not a
            // FunctionTestModelWrapper.
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)model + 76)));
            ((FunctionTestModelWrapper)handle.Target).Initialized();
        }

        internal static unsafe void ApplyGuidedMethodAdjust(uf.usr.FunctionTestModel* model, uf.ent.GuidedMethod* gm)
        {
            RunGuidedMethod(ReadMethodType(gm));
        }

        internal static unsafe ufw.IReceiver* CreateFunctionTestReceiver(uf.usr.FunctionTestPresenter* presenter, Ixrano.Sdp.UserFramework.IModelWrapper modelWrapper)
        {
            uf.usr.FunctionTestModel* model = (uf.usr.FunctionTestModel*)@new(80u);
            if (model == null)
            {
                return null;
            }
            try
            {
                return (ufw.IReceiver*)ConstructFunctionTestModel(model, (ufw.IPresenter*)presenter, modelWrapper);
            }
            catch
            {
                delete(model);
                throw;
            }
        }

        internal static unsafe Ixrano.Sdp.UserFramework.IModelWrapper CreateFunctionTestModelWrapper(uf.usr.FunctionTestPresenter* presenter)
        {
            return new FunctionTestModelWrapper();
        }

        internal static unsafe void RefreshFunctionAdjustModel(uf.usr.FunctionAdjustModel* model)
        {
            // Only refreshes when the int at byte offset 96 is positive. The Begin/Update/End
            // calls run in that order so the update is always bracketed.
            if (*(int*)((byte*)model + 96) > 0)
            {
                BeginFunctionAdjustUpdate(model);
                UpdateFunctionAdjustments(model);
                EndFunctionAdjustUpdate(model);
            }
        }

        internal static unsafe void OnFunctionAdjustConditionChanged(uf.usr.FunctionAdjustModel* listener, [MarshalAs(UnmanagedType.U1)] bool newConditionResult, eh.IBaseException* err)
        {
            // The listener is an interior pointer, so subtracting 44 bytes gives the start of the
            // containing model. For example, a listener at address 1044 maps to a model at 1000.
            uf.usr.FunctionAdjustModel* model = (uf.usr.FunctionAdjustModel*)((byte*)listener - 44);
            // Runs the same guarded refresh as RefreshFunctionAdjustModel, keyed on the model's
            // offset-96 value rather than on the condition result or the error passed in.
            if (*(int*)((byte*)model + 96) > 0)
            {
                BeginFunctionAdjustUpdate(model);
                UpdateFunctionAdjustments(model);
                EndFunctionAdjustUpdate(model);
            }
        }
    }
    #endregion
