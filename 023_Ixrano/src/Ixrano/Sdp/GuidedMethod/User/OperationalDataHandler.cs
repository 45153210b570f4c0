using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// A class which handles the operational data in the read progress.
    /// </summary>
    public partial class OperationalDataHandler
    {
        /// <summary>
        /// Initializes the operational handler with resources.
        /// </summary>
        /// <param name="model">The guided method model wrapper.</param>
        public OperationalDataHandler(GuidedMethodModelWrapper model)
        {
            _model = model;
            // The list starts empty, so IsEmpty and ToString work before any variables are added.
            _variables = new List<IOperationalDataVariable>();
            // Initialize runs after _model and _variables are assigned, so it can use both.
            Initialize();
        }

        /// <summary>
        /// Gets the current model for the handler.
        /// </summary>
        public GuidedMethodModelWrapper Model
        {
            get
            {
                return _model;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmpty
        {
            get
            {
                // If a null list is assigned through Variables, IsEmpty and ToString will throw.
                return ( _variables.Count == 0 );
            }
        }

        /// <summary>
        /// Gets or sets the variables that the handler accesses.
        /// </summary>
        /// <value>The variables.</value>
        public List<IOperationalDataVariable> Variables
        {
            get
            {
                return _variables;
            }
            set
            {
                // The list is taken by reference, so changes the caller makes to it later also
                // show up in this handler.
                _variables = value;
            }
        }

        /// <summary>
        /// A more friendly version of the operational data handler class
        /// which contains the value of the class.
        /// </summary>
        /// <returns>The operational data handler class as a string.</returns>
        public override string ToString()
        {
            if (this._variables.Count > 0)
            {
                StringBuilder stringBuilder = new StringBuilder(128);
                stringBuilder.Append("Operational data variables { ");
                int i = 0;
                foreach (IOperationalDataVariable variable in _variables)
                {
                    // A separator is written only before the second and later names, so there is
                    // no leading comma.
                    if (i != 0)
                    {
                        stringBuilder.Append(", ");
                    }
                    stringBuilder.Append(variable.Name);

                    i++;
                }
                stringBuilder.Append(" }");

                return stringBuilder.ToString();
            }

            // An empty handler gives an empty string rather than an empty pair of braces.
            return string.Empty;
        }

         private List<IOperationalDataVariable> _variables;

         private GuidedMethodModelWrapper _model;
    }
}
