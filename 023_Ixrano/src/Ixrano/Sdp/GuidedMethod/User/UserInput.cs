using System.Collections.Generic;
using System.Windows;

using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// Represents the user input element of a guided method.
    /// </summary>

    public partial class UserInput
    {
        /// <summary>
        /// Gets or sets the name presentation of the user input.
        /// </summary>
        public string NamePresentation { get; set; }

        /// <summary>
        /// Parameterless static constructor of the user input class to
        /// initialize static constants.
        /// </summary>
        static UserInput()
        {
            // The type initializer reads the application property "WorkingDirectory". It needs a
            // running WPF application in which that property is set; otherwise the first use of
            // UserInput fails with a type initialization error.
            WorkingDirectory = System.Windows.Application.Current.Properties["WorkingDirectory"].ToString();
        }

        /// <summary>
        /// Parameterless public constructor of the user input class performing
        /// standard initialization of all attributes.
        /// </summary>
        public UserInput()
        {
            // All text references start as empty strings rather than null, so callers can test
            // them with string methods without a null check.
            StoredVariableReference = string.Empty;
            ServiceReference = string.Empty;
            VariableReference = string.Empty;
            VariableDefinitionsReference = string.Empty;
            VariableIndexNameReference = string.Empty;
            InputType = string.Empty;
            ImageName = string.Empty;
            UnitNamePresentation = string.Empty;
            Value = string.Empty;
            DiscreteValues = new System.Collections.Generic.List<DiscreteValue>();
            // Defaults are base 10, size 1 and resolution 1.0; a resolution of 1.0 gives 0 decimal
            // places.
            InputBase = 10;
            InputSize = 1;
            Resolution = 1.0;

            // Resolution's setter already computes the decimal places, so this call repeats that
            // work with the same value.
            this.ComputeDecimalPlaces(1.0);
        }

        /// <summary>
        /// Gets or sets the value of the user input.
        /// </summary>
        public string Value 
        {
            get
            {
                return _value;
            }
            set
            {
                // A null value is stored as an empty string, so Value never returns null.
                _value = value != null ? value : string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the stored variable reference of the user input.
        /// </summary>
        public string StoredVariableReference { get; set; }

        /// <summary>
        /// Gets or sets the service reference of the user input.
        /// </summary>
        public string ServiceReference { get; set; }

        /// <summary>
        /// Gets or sets the variable reference of the user input.
        /// </summary>
        public string VariableReference { get; set; }

        /// <summary>
        /// Gets or sets the variable definition reference of the user input.
        /// </summary>
        public string VariableDefinitionsReference { get; set; }

        /// <summary>
        /// Gets or sets the variable index name reference of the user input.
        /// </summary>
        public string VariableIndexNameReference { get; set; }

        /// <summary>
        /// Gets or sets the input type of the user input.
        /// </summary>
        public string InputType { get; set; }

        /// <summary>
        /// Gets or sets the image name of the user input.
        /// </summary>
        public string ImageName { get; set; }

        /// <summary>
        /// Gets or sets the unit name presentation of the user input.
        /// </summary>
        public string UnitNamePresentation { get; set; }

        /// <summary>
        /// Gets or sets the input size for the user input.
        /// </summary>
        public int InputSize { get; set; }

        /// <summary>
        /// Gets or sets the input base for the user input.
        /// </summary>
        public int InputBase { get; set; }

        /// <summary>
        /// Gets or sets the variable index reference for the user input.
        /// The variable index reference is used when the user input is actually an operational
        /// data variable, which has an index value.
        /// </summary>
        public int InputIndexReference { get; set; }

        /// <summary>
        /// Gets or sets a boolean value if the user input has a variable definition reference.
        /// </summary>
        public bool HasVariableDefinitionReference { get; set; }

        /// <summary>
        /// Gets a boolean value if the user input has an image.
        /// </summary>
        public bool HasImage
        {
            get
            {
                return !string.IsNullOrEmpty(ImageName) ? true : false;
            }
        }

        /// <summary>
        /// Gets or sets the minimum value of the user input.
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum value of the user input.
        /// </summary>
        public double MaxValue { get; set; }

        /// <summary>
        /// Gets or sets the resolution for the user input.
        /// </summary>
        public double Resolution
        {
            get
            {
                return _resolution;
            }
            set
            {
                _resolution = value;
                // DecimalPlaces is recomputed on every assignment, so it always matches the
                // current resolution.
                this.ComputeDecimalPlaces(value);
            }
        }

        /// <summary>
        /// Gets or sets the number of decimal places for the user input.
        /// </summary>
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// Gets if the base is hexadecimal (16).
        /// </summary>
        public bool IsHexadecimal
        {
            get
            {
                return this.InputBase == 16;
            }
        }

        /// <summary>
        /// Gets or sets the discrete values of the user input.
        /// </summary>
        public List<DiscreteValue> DiscreteValues { get; set; }

        /// <summary>
        /// Computes the number of DecimalPlaces based on the resolution value.
        /// </summary>
        /// <param name="resolution">Current or new resolution value to use for computation of DecimalPlaces.</param>
        private void ComputeDecimalPlaces(double resolution)
        {
            //The decimal places must be computed here because it must be kept nice up 
            //to date with whatever transformation the ResolutionValue undergoes; if calculation
            //is performed at a central location only, it may not be is sync all of the time.
            //-----------------------------------------------------------------------------------

            try
            {
                this.DecimalPlaces = 0;
                // The sign is dropped first, so -0.01 gives the same number of decimal places as
                // 0.01.
                resolution = System.Math.Abs(resolution);

                // A resolution above 1 keeps only its fractional part; for example 2.5 becomes
                // 0.5, which gives 1 decimal place. A whole number such as 3.0 becomes 0 and gives
                // 0 decimal places.
                if (resolution > 1.0)
                {
                    // Get the fractional part only.
                    resolution = resolution - (int)resolution;
                }

                // A resolution of zero or NaN leaves DecimalPlaces at 0, which avoids taking the
                // logarithm of infinity.
                if ((resolution >= System.Double.Epsilon) && 
                    (!System.Double.IsNaN(resolution)))
                {
                    // Compute the number of decimal places required
                    // to represent the resolution, and round it up.
                    this.DecimalPlaces = System.Math.Max((int)System.Math.Ceiling(
                        System.Math.Log10(1.0 / resolution)), (System.Decimal.GetBits((decimal)resolution)[3] >> 16) & 0xFF);
                }
            }
            catch (System.Exception)
            {
                // On any failure the value falls back to 0 decimal places instead of passing the
                // exception on.
                this.DecimalPlaces = 0;
            }
        }

        /// <summary>
        ///  Initialize the data of UserInput from a CommandArgument.
        /// </summary>
        /// <param name="input">UserInput to init.</param>
        /// <param name="cmdArg">CommandArgument to use for init.</param>
        /// <returns>An Initialized UserInput.</returns>
        private static UserInput InitializeFromCommandArgument(UserInput input, ICommandArgument cmdArg)
        {            
                // A continuous argument sets the range and the resolution; a discrete argument
                // adds its values to the existing list instead. An argument that is neither leaves
                // the input unchanged.
                if (cmdArg.IsContinuous)
                {
                    input.MinValue = cmdArg.Min;
                    input.MaxValue = cmdArg.Max;
                    input.Resolution = cmdArg.Resolution;
                }
                else if (cmdArg.IsDiscrete)
                {
                    foreach (IDiscreteValue discreteValue in cmdArg.DiscreteValues)
                    {
                        // The ScommID of each discrete value is stored as its Name.
                        input.DiscreteValues.Add(new DiscreteValue(discreteValue.ScommID,
                            discreteValue.NamePresentation));
                    }
                }

            // The same instance that was passed in is changed and returned.
            return input;
        }

        /// <summary>
        /// Represents a discrete value.
        /// </summary>
        public class DiscreteValue
        {
            /// <summary>
            /// Initializes and instance of a discrete value.
            /// </summary>
            /// <param name="name">The discrete value name.</param>
            /// <param name="namePresentation">The discrete value name presentation.</param>
            public DiscreteValue(string name, string namePresentation)
            {
                this.Name = name;
                this.NamePresentation = namePresentation;
            }

            /// <summary>
            /// Gets or sets the name of the discrete value.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the name presentation of the discrete value.
            /// </summary>
            public string NamePresentation { get; set; }
        }

        private string _value;

        /// <summary>
        /// The working directory from where the guided methods are loaded.
        /// </summary>
        public static string WorkingDirectory;

        private double _resolution;
    }
}
