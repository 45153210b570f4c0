using System;
using Smapi.Errors;         // error objects and exception types
using Smapi.Hardware;       // handling hardware objects


namespace Smapi.Utils
{
	/// <summary>
	/// Exception thrower for results from hardware objects.
	/// </summary>
	internal class HardwareExceptionThrower : HardwareErrorThrowerBase
	{
		public HardwareExceptionThrower( Smapi.Hardware.CHardware target )
			: base( target )
		{
			// void
		}


        /// <summary>
        /// SpecialName with op_Assign lets a native result be assigned straight to the thrower,
        /// which then runs the same handling as calling HandleReceivedError.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public override void op_Assign( ScommHResult hr )
        {
            //
            // We only handle non-successful results.
            //
            this.HandleReceivedError( (ScommHResult)hr );
        }


        /// <summary>
        /// An int result is cast straight to ScommHResult. Values with no named member fall to the
        /// default branch and become hardware errors.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public override void op_Assign( int hr )
        {
            //
            // We only handle non-successful results.
            //
            this.HandleReceivedError( (ScommHResult)hr );
        }


        /// <summary>
        /// Generates a hardware error exception from given input.
        /// </summary>
        /// <param name="hr">
        /// The scomm hresult that caused this exception.
        /// </param>
        /// <param name="message">
        /// Information about the cause to the exception (extended with
        /// callstack information).
        /// </param>
        /// <param name="errorGroup">
        /// The area that generated the exception.
        /// </param>
        /// <param name="errorAction">
        /// The suggested action to take.
        /// </param>
        /// 
        protected void HandleHardwareError(
                                            ScommHResult hr,
                                            string message,
                                            ErrorGroup errorGroup,
                                            ErrorAction errorAction )
        {
            //
            // Do we match with the definitions in SCOMM_HResults.mc?
            //
            if ( message.Equals( String.Empty )
             ||  message.Equals( "No Info" ) )
            {
                //
                // No, set local message.
                //
                message = "Hardware related error occurred.";
            }

            //
            // Generate the hardware error exception.
            //
            HResultException hardwareErrorException = null;
            // Declared as the base HResultException so that SourceMethod is set through the common
            // base type before the throw.
            hardwareErrorException =
                new HardwareErrorException(
                    message,
                    hr,
                    errorGroup,
                    errorAction );
            hardwareErrorException.SourceMethod = this.GetCallingMethodName();
            throw hardwareErrorException;
        }


        /// <summary>
        /// Generates proper exception from given input.
        /// </summary>
        /// <param name="hr">
        /// The hresult that generated information to check for and handle.
        /// </param>
        /// 
        protected override void HandleReceivedError( ScommHResult hr )
        {
            //
            // Create return to fill in for missing information below.
            //
            string       message            = null;
            ErrorGroup   errorGroup         = ErrorGroup.NotDefined;
            ErrorAction  errorAction        = ErrorAction.NotDefined;
            byte         negativeResponseCode= 0;

            //
            // Trace and uppdate with error information if any.
            //
            ApplicationException aE = null;
            Exception exc = null;
            try
            {
                // SN_OK is the only result that passes without error lookup or exception. Every
                // other value, including success codes other than SN_OK, is treated as an error.
                switch ( hr )
                {
                    case ScommHResult.SN_OK:
                        // do nothing
                        break;

                    default:
                        //
                        // Set default message for those unknown errors that
                        // does not have an error information set.
                        //
                        message = String.Empty;

                        //
                        // Get the error information.
                        //
                        this.UpdateErrorInformation(
                            hr,
                            ref message,
                            ref errorGroup,
                            ref errorAction,
                            ref negativeResponseCode );
                        
                        //
                        // First do trace.
                        //
                        this.HandleErrorWithoutException(
                            hr,
                            message );

                        //
                        // Then throw configured exceptions.
                        //
                        switch ( hr )
                        {
                            case ScommHResult.SN_FALSE:
                            {
                                //
                                // Get the negative response code for this
                                // failed result.
                                //
                                HandleNegativeResponse( message,
                                                        errorGroup,
                                                        errorAction,
                                                        negativeResponseCode );
                                
                                break;  // SN_FALSE
                            } // block
                                
                            // Missing data is handled first; if HandleMissingData does not throw,
                            // the negative response is processed as for SN_FALSE.
                            case ScommHResult.SN_MISSING:
                            {
                                this.HandleMissingData(
                                    message,
                                    errorGroup,
                                    errorAction );

                                //
                                // Get the negative response code for this
                                // failed result.
                                //
                                HandleNegativeResponse( message,
                                                        errorGroup,
                                                        errorAction,
                                                        negativeResponseCode );
                                break;  // SN_MISSING
                            } // block
                                
                            case ScommHResult.SN_FUNCTION_ERROR:
                            {
                                this.HandleFunctionError(
                                    message,
                                    errorGroup,
                                    errorAction );
                                break;  // SN_FUNCTION_ERROR
                            } // block
                                
                            case ScommHResult.SN_FUNCTION_FAILED_RESULT:
                            {
                                this.HandleFunctionFailedResultError(
                                    message,
                                    errorGroup,
                                    errorAction );
                                break;  // SN_FUNCTION_FAILED_RESULT
                            } // block

                            default: // Other hardware related errors.
                            {
                                this.HandleHardwareError(
                                    hr,
                                    message,
                                    errorGroup,
                                    errorAction );
                                break;
                            }
                        } // switch ( hr )
                        break; // default
                } // switch ( hr )
            } // try
            catch ( ApplicationException id )
            {
                aE = id;
                throw aE;
            }
            catch ( Exception ic )
            {
                exc = ic;
                throw (
                    new InvalidOperationException(
                        "Exception thrower caused unknown exception: " +
                        exc.Message, exc ));
            }
        }
	}
}
