#define SCOMM_TRACE
using System;
using System.Diagnostics;
using Smapi.Utils;



namespace Smapi.Utils
{
	/// <summary>
	/// Public facade over the internal SmapiTracer. Every member forwards unchanged, so locking,
	/// level filtering and listener handling all happen there.
	/// </summary>
	public class Tracer
	{

		/// <summary>
		/// The private constructor prevents instances. Only the static members are usable.
		/// </summary>
		private Tracer()
		{
		}

		#region Static public properties

		/// <summary>
		/// Specifies what types of trace information to output.
		/// </summary>
		public static TraceLevel Level
		{
			get {return SmapiTracer.Level;}
			set {SmapiTracer.Level = value;}
		}

		#endregion Static public properties

		#region Static public methods

		/// <summary>
		/// Initializes tracing to a file.
		/// </summary>
		/// <param name="path">The path (directory) for the trace file.</param>
		/// <param name="filename">The name of the trace file.</param>
		/// <returns>True if successful; otherwise false.</returns>		
		public static bool InitFileTrace(string path, string filename)
		{
			return SmapiTracer.InitFileTrace(path, filename);
		}

		/// <summary>
		/// Closes tracing to a File.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		public static bool CloseFileTrace()
		{
			return SmapiTracer.CloseFileTrace();
		}


		/// <summary>
		/// Initializes tracing to Console.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		public static bool InitConsoleTrace()
		{
			return SmapiTracer.InitConsoleTrace();
		}


		/// <summary>
		/// Closes tracing to the Console.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		public static bool CloseConsoleTrace()
		{
			return SmapiTracer.CloseConsoleTrace();
		}


		/// <summary>
		/// Closes all tracing gracefully.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		public static bool CloseAll()
		{
			return SmapiTracer.CloseAll();
		}


		/// <summary>
		/// Tells if there is a log file open.
		/// </summary>
		public static bool HasLogFile
		{
			get{return SmapiTracer.HasLogFile;}
		}

		#endregion Static public methods

		#region Static public methods - For tracing

		/// <summary>
		/// Traces data provided with a format string.
		/// </summary>
		/// <param name="level">Trace level</param>
		/// <param name="format">Format string</param>
		/// <param name="obj1">First object to output</param>
		/// <param name="obj2">Second object to output</param>
		public static void TraceOut(System.Diagnostics.TraceLevel level, string format, object obj1, object obj2)
		{
			// SCOMM_TRACE is defined at the top of this file, so these forwarding calls are kept
			// even when a caller's own file does not define it.
			SmapiTracer.TraceOut(level, format, obj1, obj2);
		}


		/// <summary>
		/// Traces data provided with a format string.
		/// </summary>
		/// <param name="level">Trace level</param>
		/// <param name="format">Format string</param>
		/// <param name="obj">Object to output</param>
		public static void TraceOut(System.Diagnostics.TraceLevel level, string format, object obj)
		{
			SmapiTracer.TraceOut(level, format, obj);
		}


		/// <summary>
		/// Traces data provided as a string.
		/// </summary>
		/// <param name="level">Trace level</param>
		/// <param name="message">The string to trace</param>
		public static void TraceOut(System.Diagnostics.TraceLevel level, string message)
		{
			SmapiTracer.TraceOut(level, message);
		}

		#endregion Static public methods
	}//end class Tracer
}//end namespace
