using System.Windows.Markup;

namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// Specifies buttons on ExtendedMessageBox.
    /// </summary>
    /// <seealso cref="ExtendedMessageBoxResult"/>
    public enum ExtendedMessageBoxButton : int
    {
        /// <summary>
        /// Buttons "1", "2"
        /// </summary>
        FirstSecond,

        /// <summary>
        /// Buttons "1", "2", "3"
        /// </summary>
        FirstSecondThird,

        /// <summary>
        /// Buttons "OK"
        /// </summary>
        OK,

        /// <summary>
        /// Buttons "OK", "Cancel"
        /// </summary>
        OkCancel,

        /// <summary>
        /// Buttons "Yes", "No"
        /// </summary>
        YesNo,

        /// <summary>
        /// Buttons "Yes", "No" and "Cancel"
        /// </summary>
        YesNoCancel
    }

    /// <summary>
    /// Result of the Extended Message Box.
    /// </summary>
    /// <seealso cref="ExtendedMessageBoxButton"/>
    public enum ExtendedMessageBoxResult : int
    {
        /// <summary>
        /// 'Cancel' was clicked, or key "C" was pressed
        /// </summary>
        Cancel,

        /// <summary>
        /// '1' was clicked, or key "1" was pressed
        /// </summary>
        First,
        /// <summary>
        /// 'No' was clicked, or key "N" pressed
        /// </summary>
        No,
        /// <summary>
        /// No button was clicked
        /// </summary>
        None,
        /// <summary>
        /// 'OK' was clicked, or key "O" was pressed
        /// </summary>
        OK,
        /// <summary>
        /// '2' was clicked, or key "2" was pressed
        /// </summary>
        Second,
        /// <summary>
        /// '3' was clicked, or key "3" was pressed
        /// </summary>
        Third,
        /// <summary>
        /// 'Yes' was clicked, or key "Y" was pressed
        /// </summary>
        Yes,
    }

    /// <summary>
    /// Specifies the alerting image.
    /// </summary>
    public enum ExtendedMessageBoxImage : int
    {
        /// <summary>
        /// An error icon for the Extended Message Box.
        /// </summary>
        Error,
        /// <summary>
        /// An information icon for the Extended Message Box.
        /// </summary>
        Information,
        /// <summary>
        /// An question icon for the Extended Message Box.
        /// </summary>
        Question,
        /// <summary>
        /// An warning icon for the Extended Message Box.
        /// </summary>
        Warning,
    }
}
