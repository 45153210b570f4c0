using System;                   // exception types and logging
using System.Diagnostics;       // logging
using Smapi.Hardware;           // handling hardware objects
using Smapi.Errors;             // error objects and exception types


namespace Smapi.Utils
{
    /// <summary>
    /// Private user error exception class used in upgrading/modifying the
    /// exception info from the ErrorInfo object.
    /// </summary>
    ///
    internal abstract class HardwareErrorThrowerBase : BaseExceptionThrower
    {
        #region private members
        /// <summary>
        /// Handle to hardware object that uses error information.
        /// </summary>
        ///
        private Smapi.Hardware.CHardware _target;
        #endregion // private members


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="target">
        /// The hardware object that uses error information.
        /// </param>
        ///
        protected HardwareErrorThrowerBase( Smapi.Hardware.CHardware target )
        {
            // The thrower both writes to and reads from this target, so the target must not be
            // null by the time UpdateErrorInformation runs.
            _target = target;
        }


        #region protected methods
        /// <summary>
        /// Updates the error information member(s) by using the error
        /// interface (retrieving values from target).
        /// </summary>
        /// <param name="hr">
        /// The result to use for retrieving error information.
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
        /// <param name="negativeResponseCode">
        /// The diagnostic trouble codes for negative responses sent from ECU.
        /// </param>
        ///
        protected override void UpdateErrorInformation( ScommHResult hr,
                                                        ref string message,
                                                        ref ErrorGroup errorGroup,
                                                        ref ErrorAction errorAction,
                                                        ref byte negativeResponseCode )
        {
            //
            // Error information object of the target.
            //
            Smapi.Errors.ICErrorInfo errInfo = null;
            
            //
            // We want only local error information from this instance,
            // make sure any earlier information is cleared.
            //
            _target.ClearCreatedError();

            //
            // Initialize gathered error information.
            //
            message             = String.Empty;
            // The out values are reset to defaults first, so when the target holds no error info
            // the caller gets empty or NotDefined values and never stale ones.
            errorGroup          = ErrorGroup.NotDefined;
            errorAction         = ErrorAction.NotDefined;
            negativeResponseCode= 0;

            //
            // First override any needed information so that we are sure to
            // have something to look at (expose to higher layers).
            //
            if ( _errorIsCreated == true )
            {
                // negativeResponseCode was just reset to 0, so for results other than SN_FALSE the
                // stored negative response is always 0.
                _target.SetErrorInfoError( hr );
                if ( ScommHResult.SN_FALSE != hr )
                {
                    _target.SetErrorInfoNegativeResponse( negativeResponseCode );
                }
            }

            // Each local override is pushed only when it was actually set, so unset fields keep
            // whatever the native error object already holds.
            if ( _message != null )
            {
                _target.SetErrorInfoMessage( _message );
            }

            if ( _groupIsSet == true )
            {
                _target.SetErrorInfoErrorGroup( _errorGroup );
            }

            if ( _actionIsSet == true )
            {
                _target.SetErrorInfoErrorAction( _errorAction );
            }

            //
            // Then get the retrieved information object from native interface.
            //
            errInfo = null;
            // The values are read back after the overrides were written, so any local message,
            // group or action wins over the native one whenever errInfo is returned.
            _target.GetErrorInfo( out errInfo );

            //
            // Is the native error object in use (is it set / created?)?
            //
            if ( errInfo != null )
            {
                //
                // Yes, then respond with its data.
                //
                message              = errInfo.What;
                errorGroup           = errInfo.ErrorGroup;
                errorAction          = errInfo.ErrorAction;
                negativeResponseCode = errInfo.NegativeResponse;
            }

            //
            // Make sure next function call does not use the error information
            // just handled above.
            //
            this.ClearErrorInfo();
        }


        /// <summary>
        /// Generates a function error exception from given input.
        /// </summary>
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
        protected override void HandleFunctionError(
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
                message = "ECU-function indicates an error.";
            }

            //
            // Create excpetion with layered information?
            //
            FunctionErrorException functionErrorException = null;
            // ECU targets add the last function error and its text to the exception; other
            // hardware targets get the plain three-part exception.
            ICCommonEcu iEcu =
                _target as ICCommonEcu;
            if ( iEcu != null )
            {
                functionErrorException =
                    new FunctionErrorException(
                        message,
                        errorGroup,
                        errorAction,
                        iEcu.LastErrorInFunction,
                        iEcu.LastErrorStringInFunction );
            }
            else
            {
                functionErrorException =
                    new FunctionErrorException(
                        message,
                        errorGroup,
                        errorAction );
            }
            // The calling method is recorded just before the throw, so the exception names the API
            // method and not this helper.
            functionErrorException.SourceMethod =
                this.GetCallingMethodName();
            throw functionErrorException;
        }


        /// <summary>
        /// Generates a function failed result error exception from given input.
        /// </summary>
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
        protected override void HandleFunctionFailedResultError(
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
                message = "ECU-function failed with an available result.";
            }

            //
            // Create excpetion with layered information?
            //
            FunctionFailedResultException functionFailedResultException = null;
            ICCommonEcu iEcu =
                _target as ICCommonEcu;
            if ( iEcu != null )
            {
                functionFailedResultException =
                    new FunctionFailedResultException(
                        message,
                        errorGroup,
                        errorAction,
                        iEcu.LastResultInFunction );
            }
            else
            {
                functionFailedResultException =
                    new FunctionFailedResultException(
                        message,
                        errorGroup,
                        errorAction );
            }

            // The exception reports which API method made the call, not this helper.
            functionFailedResultException.SourceMethod =
                this.GetCallingMethodName();
            throw functionFailedResultException;
        }
        #endregion // protected methods
    } // class HardwareErrorThrowerBase
} // namespace Smapi.Utils
