using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.ECU
{
    /// <summary>
    /// Interface that contains a diagnostics command.
    /// </summary>
    public interface ICommandArgument
    {
        /// <summary>
        /// The minimum value of the command.
        /// </summary>
        double Min { get; set; }

        /// <summary>
        /// The maximum value of the command.
        /// </summary>
        double Max { get; set; }

        /// <summary>
        /// The resolution value.
        /// </summary>
        double Resolution { get; set; }

        /// <summary>
        /// The index of the argument.
        /// </summary>
        int Index { get; set; }

        /// <summary>
        /// The Text Value minimum value.
        /// </summary>
        int TextValueMin { get; set; }
       
        /// <summary>
        /// The Text Value maximum value.
        /// </summary>
        int TextValueMax { get; set; }

        /// <summary>
        /// Applies to text arguments, alongside the TextValueMin and TextValueMax bounds.
        /// </summary>
        string TextValueRegExp { get; set; }

        /// <summary>
        /// IsText, IsDiscrete and IsContinuous are separate flags; nothing here forces exactly one
        /// to be set.
        /// </summary>
        bool IsText { get; set; }

        bool IsDiscrete { get; set; }

        bool IsContinuous { get; set; }

        /// <summary>
        /// Holds the allowed choices when IsDiscrete is set.
        /// </summary>
        System.Collections.Generic.ICollection<IDiscreteValue> DiscreteValues { get; set; }
    }
}
