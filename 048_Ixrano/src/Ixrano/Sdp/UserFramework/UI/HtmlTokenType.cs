using System;


namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// Enum - Specifies Html token type.
    /// </summary>
    internal enum HtmlTokenType : int
    {
        /// <summary>
        /// OpeningTagStart = "&lt;"
        /// </summary>
        OpeningTagStart,
        /// <summary>
        /// ClosingTagStart = "&lt;/"
        /// </summary>
        ClosingTagStart,
        /// <summary>
        /// TagEnd = "&gt;"
        /// </summary>
        TagEnd,
        /// <summary>
        /// EmptyTagEnd = "/&gt;"
        /// </summary>
        EmptyTagEnd,
        /// <summary>
        /// EqualSign
        /// </summary>
        EqualSign,
        /// <summary>
        /// When Type=OpeningTagStart or ClosingTagStart, this is the tag name.
        /// </summary>
        Name,
        /// <summary>
        /// When Type=OpeningTagStart or ClosingTagStart, this is one attribute/value pair for the tag.
        /// </summary>
        Atom,
        /// <summary>
        /// Text between start- and endtag (labels).
        /// </summary>
        Text,
        /// <summary>
        /// Comments, i.e., all between "--" and "--".
        /// </summary>
        Comment,
        /// <summary>
        /// End of string.
        /// </summary>
        EOF
    };
}
