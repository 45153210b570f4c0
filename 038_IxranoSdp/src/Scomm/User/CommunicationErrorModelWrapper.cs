/*
 * Extends ModelWrapper with two unmanaged pointer fields and no further behavior.
 */
using Ixrano.Sdp.UserFramework.User;
using Ixrano.Sdp.Scomm.Hardware.Facade;

namespace Ixrano.Sdp.Scomm.User {
    public class CommunicationErrorModelWrapper : ModelWrapper {
        unsafe lh.LogHandlerFactory* _lhf;
        unsafe lh.ILogHandler* _lh;
    }

}
