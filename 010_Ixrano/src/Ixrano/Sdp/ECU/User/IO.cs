/*
 * Describes one I/O item by name, ScommId, presentation name, type and physical quantity, all kept
 * as strings, and derives the server name from the prefix of the name.
 */
using System;
using Ixrano.Sdp.ECU.User;
using Ixrano.Sdp.Measurement;
using Ixrano.Sdp.EventBroker;

namespace Ixrano.Sdp.ECU.User
{
    #region public interface
    public class IO : IIO
    {
        /// <summary>
        /// Note the order: scommId comes before namePresentation. ServerName is the text before the
        /// first hyphen, but only when that hyphen isn't the first character. "ABC-Speed" gives pos
        /// 3 and ServerName "ABC"; "-Speed" (pos 0) or a name without a hyphen (pos -1) leaves
        /// ServerName null. A null name throws NullReferenceException at IndexOf.
        /// </summary>
        public IO(string name, string scommId, string namePresentation, string type, string physicalQuantity)
        {
            Name = name;
            ScommId = scommId;
            NamePresentation = namePresentation;
            Type = type;
            PhysicalQuantity = physicalQuantity;
            int pos = name.IndexOf("-");
            if (pos > 0)
            {
                ServerName = name.Substring(0, pos);
            }
        }
        /// <summary>
        /// Leaves every property null; callers fill them through the setters.
        /// </summary>
        public IO() 
        {           
        }
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public virtual string ScommId
        {
            get
            {
                return _scommId;
            }
            set
            {
                _scommId = value;
            }
        }

        public virtual string NamePresentation
        {
            get
            {
                return _namePresentation;
            }
            set
            {
                _namePresentation = value;
            }
        }

        public virtual string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public virtual string PhysicalQuantity
        {
            get
            {
                return _physicalQuantity;
            }
            set
            {
                _physicalQuantity = value;
            }
        }

        /// <summary>
        /// Set by the constructor only when the name has a hyphen past its first character;
        /// otherwise assign it here.
        /// </summary>
        public virtual string ServerName
        {
            get
            {
                return _serverName;
            }
            set
            {
                _serverName = value;
            }
        }

        #endregion

        #region private
        private string _name;
        private string _scommId;
        private string _namePresentation;
        private string _type;
        private string _physicalQuantity;
        private string _serverName;
        #endregion
    }
}
