/*
 * One named value a discrete item can take, with a display name, a ScommID and an image path; the
 * single set of properties serves both the ECU and Measurement IDiscreteValue interfaces.
 */
using Ixrano.Sdp.ECU.User;

namespace Ixrano.Sdp.ECU.User
{
    #region public interface

    public class DiscreteValue : IDiscreteValue, Ixrano.Sdp.Measurement.IDiscreteValue
    {
        /// <summary>
        /// Null arguments become empty strings. An empty or null presentation name falls back to
        /// the name argument as passed, so if both are null NamePresentation stays null. Example:
        /// name "Open" with presentation "" gives NamePresentation "Open".
        /// </summary>
        public DiscreteValue(string name, string namePresentation, string scommID, string imagePath)
        {
            Name = name != null ? name : string.Empty;
            NamePresentation = string.IsNullOrEmpty(namePresentation) ? name : namePresentation;
            ScommID = scommID != null ? scommID : string.Empty;
            ImagePath = imagePath != null ? imagePath : string.Empty;
        }
        /// <summary>
        /// Every property starts as an empty string.
        /// </summary>
        public DiscreteValue()
        {
            Name = string.Empty;
            NamePresentation = string.Empty;
            ScommID = string.Empty;
            ImagePath = string.Empty;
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

        public virtual string ScommID
        {
            get
            {
                return _scommID;
            }
            set
            {
                _scommID = value;
            }
        }

        public virtual string ImagePath
        {
            get
            {
                return _imagePath;
            }
            set
            {
                _imagePath = value;
            }
        }

        #endregion

        #region private
        private string _name;
        private string _namePresentation;
        private string _scommID;
        private string _imagePath;
        #endregion
    }
}
