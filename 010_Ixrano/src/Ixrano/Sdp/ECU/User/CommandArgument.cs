/*
 * Describes one command argument. It holds a numeric range with Min, Max and Resolution, text
 * limits with TextValueMin, TextValueMax and a regular expression, flags for text, discrete or
 * continuous input, and the allowed discrete values. Every field is stored as given: nothing here
 * checks that Min is below Max or that only one kind flag is set.
 */
using System;
using System.Collections.Generic;
using Ixrano.Sdp.ECU.User;

namespace Ixrano.Sdp.ECU.User
{
    #region public interface

    public class CommandArgument : ICommandArgument
    {
        /// <summary>
        /// Starts with an empty pattern and an empty value list, so readers never see null for
        /// either; numbers default to zero and flags to false.
        /// </summary>
        public CommandArgument()
        {
            TextValueRegExp = string.Empty;
            _discreteValues = new List<IDiscreteValue>();
        }

        public virtual double Min
        {
            get
            {
                return _min;
            }
            set
            {
                _min = value;
            }
        }

        public virtual double Max
        {
            get
            {
                return _max;
            }
            set
            {
                _max = value;
            }
        }

        public virtual double Resolution
        {
            get
            {
                return _resolution;
            }
            set
            {
                _resolution = value;
            }
        }

        public virtual int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }
        /// <summary>
        /// Text limits are integers, unlike the double numeric bounds.
        /// </summary>
        public virtual int TextValueMin
        {
            get
            {
                return _textValueMin;
            }
            set
            {
                _textValueMin = value;
            }
        }
        public virtual int TextValueMax
        {
            get
            {
                return _textValueMax;
            }
            set
            {
                _textValueMax = value;
            }
        }
        public virtual string TextValueRegExp
        {
            get
            {
                return _textValueRegExp;
            }
            set
            {
                _textValueRegExp = value;
            }
        }

        public virtual bool IsText
        {
            get { return _isText; }
            set { _isText = value; }
        }

        public virtual bool IsDiscrete
        {
            get { return _isDiscrete; }
            set { _isDiscrete = value; }
        }

        public virtual bool IsContinuous
        {
            get { return _isContinuous; }
            set { _isContinuous = value; }
        }

        /// <summary>
        /// The getter hands out the internal list, so changes made through it affect this argument.
        /// The setter copies the items into a new list instead of keeping the caller's collection.
        /// Passing two values yields a fresh list of those two, later edits to the source don't
        /// show here, and null yields an empty list.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<IDiscreteValue> DiscreteValues
        {
            get { return _discreteValues; }
            set
            {
                _discreteValues = new List<IDiscreteValue>();
                if (null != value)
                {
                    foreach (IDiscreteValue d in value)
                    {
                        _discreteValues.Add(d);
                    }
                }
            }
        }

        #endregion

        #region private
        private double _min;
        private double _max;
        private double _resolution;
        private int _index;
        private int _textValueMin;
        private int _textValueMax;
        private string _textValueRegExp;
        private bool _isText;
        private bool _isDiscrete;
        private bool _isContinuous;
        private List<IDiscreteValue> _discreteValues;
        #endregion
    }
}
