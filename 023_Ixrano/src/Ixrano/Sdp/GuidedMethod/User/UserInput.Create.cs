/*
 * Builds a managed user input from a native one by copying its text and number fields through
 * Module1. If a specific service's request name equals the input's ServiceReference and that
 * service has an input argument, the input and that argument go to InitializeFromCommandArgument,
 * whose result is returned.
 */
using System.Collections.Generic;
using Ixrano.Sdp.ECU;

namespace Ixrano.Sdp.GuidedMethod.User
{
    public partial class UserInput
    {
        /// <summary>
        /// The user input a native step input describes. An input for a specific service of the
        /// step (its request name in ServiceReference) takes its range or discrete values from
        /// that service's input argument.
        /// </summary>
        internal static unsafe UserInput Create(GuidedMethods.Entities.UserInput* native, IEnumerable<ISpecificService> services)
        {
            UserInput input = new UserInput();
            input.NamePresentation = Module1.UserInput_GetText(native, Module1.UserInputField.NamePresentation);
            input.StoredVariableReference = Module1.UserInput_GetText(native, Module1.UserInputField.StoredVariableReference);
            input.ServiceReference = Module1.UserInput_GetText(native, Module1.UserInputField.ServiceReference);
            input.VariableReference = Module1.UserInput_GetText(native, Module1.UserInputField.VariableReference);
            input.VariableDefinitionsReference = Module1.UserInput_GetText(native, Module1.UserInputField.VariableDefinitionsReference);
            input.VariableIndexNameReference = Module1.UserInput_GetText(native, Module1.UserInputField.VariableIndexNameReference);
            input.InputType = Module1.UserInput_GetText(native, Module1.UserInputField.InputType);
            input.ImageName = Module1.UserInput_GetText(native, Module1.UserInputField.ImageName);
            input.UnitNamePresentation = Module1.UserInput_GetText(native, Module1.UserInputField.UnitNamePresentation);
            input.InputSize = Module1.UserInput_GetNumber(native, Module1.UserInputField.InputSize);
            input.InputBase = Module1.UserInput_GetNumber(native, Module1.UserInputField.InputBase);
            input.InputIndexReference = Module1.UserInput_GetNumber(native, Module1.UserInputField.InputIndexReference);
            // True for any non-empty VariableDefinitionsReference; null or an empty text gives
            // false.
            input.HasVariableDefinitionReference = !string.IsNullOrEmpty(input.VariableDefinitionsReference);
            // Services are checked in order and only the first match with a non-null Input is
            // used; a name match without Input is skipped and the search goes on.
            foreach (ISpecificService service in services)
            {
                if (service.RequestName == input.ServiceReference && service.Input != null)
                {
                    return InitializeFromCommandArgument(input, service.Input);
                }
            }
            // With no matching service, or an empty services sequence, the input keeps only the
            // copied native fields.
            return input;
        }
    }
}
