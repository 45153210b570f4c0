using System;
using System.Collections.Generic;
using ch;

namespace Ixrano.Sdp.CommunicationHandlerWrapper
{
    public class CommunicationHandlerFactory
    {
        private static CommunicationHandlerFactory _communicationHandlerFactory;

        private static unsafe ch.CommunicationHandlerFactory* _nativeCommunicationHandlerFactory;

        private static Dictionary<string, IntPtr> _communicationHandlerDic;

        public static CommunicationHandlerFactory Instance
        {
            get
            {
                // Lazy creation without a lock: two threads reaching this check together can each
                // build an instance, and the last assignment wins.
                if (_communicationHandlerFactory == null)
                {
                    _communicationHandlerFactory = new CommunicationHandlerFactory();
                }

                return _communicationHandlerFactory;
            }
        }
    }
}
