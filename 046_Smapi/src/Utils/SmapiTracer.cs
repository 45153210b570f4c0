#define TRACE
#define SCOMM_TRACE
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace Smapi.Utils
{
	/// <summary>
	/// This class manages all methods and data related to tracing. It is a Singleton class.
	/// </summary>
	internal partial class SmapiTracer
	{
		//Configured and member variables
		private static TraceSwitch _traceSwitch = null;

		/// <summary>
		/// Guards every public entry point. Monitor is re-entrant, so the Internal* methods can
		/// call TraceOut on the same thread while this lock is already held.
		/// </summary>
		private static object AccessLock = new object();

		private static TextWriterTraceListener _fileListener = null;

		private static TextWriterTraceListener _consoleListener = null;

		//the class itself. Singleton class.
		private static SmapiTracer This = new SmapiTracer();

		/// <summary>
		/// Static field initializers run before this body, so AccessLock and This exist before any
		/// configuration is read.
		/// </summary>
		static SmapiTracer()
		{
			// Reading Configuration can run its static constructor, which may call back into
			// InitFileTrace and InitConsoleTrace on this class before this constructor has
			// finished.
			InitializeMembersFromConfig();
		}


		/// <summary>
		/// The switch is created before Configuration is read, so callbacks made while
		/// Configuration initializes find a non-null _traceSwitch. If Configuration was initialized
		/// first and called in here, InitialLevelOfTracing still holds its field default (Off),
		/// because ReadConfigData has not yet assigned it.
		/// </summary>
		private static void InitializeMembersFromConfig()
		{
			_traceSwitch = new System.Diagnostics.TraceSwitch("SMAPi Trace Switch", "Four different levels of tracing");
			// Replaces any level the switch held while Configuration was being read, so the
			// configured level applies only from here on.
			_traceSwitch.Level = Configuration.InitialLevelOfTracing;
		}
		

		/// <summary>
		/// Takes a filename as a parameter and prepends the execution path for the current application instance.
		/// </summary>
		private static string MakeFullyQualifiedPath(string FileName)
		{
			// Returns the directory of this assembly's single module followed by a backslash and
			// FileName. For a module at C:\app\x.exe and FileName "", the result is "C:\app\",
			// which callers concatenate directly with a file name. If the module count is not
			// exactly one, the trimmed FileName is returned instead, and null becomes "".
			Object [] myModules =null;
			Assembly EntryAssem = null;
			string defaultPath = null;

			//Make list of modules (files) in this assembly (exe).
			myModules = Assembly.GetExecutingAssembly().GetModules(false);
			
			if(FileName != null)
				defaultPath = FileName.Trim();
			else
				defaultPath = "";
			
			//Get full name (including path) of the 1st module. This will be the exe file and since 
			//there's only one module (file) in this assembly it is also the only one in the modules list.
			if(myModules != null && myModules.Length == 1)
			{
				//There should have been only one module.
				defaultPath = ((System.Reflection.Module)myModules[0]).FullyQualifiedName;
				//Get the path part
				defaultPath = Path.GetDirectoryName(defaultPath);
				//Add the filename part
				defaultPath += "\\" + FileName;
			}
			return defaultPath;
		}//end MakeFullyQualifiedPath

		#region Static public properties

		/// <summary>
		/// Specifies what types of trace information to output.
		/// </summary>
		public static TraceLevel Level
		{
			// Changing this affects every TraceOut call in the process, because all of them share
			// the one switch.
			get {return _traceSwitch.Level;}
			set {_traceSwitch.Level = value;}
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
			// The public static methods each take AccessLock and then delegate to the singleton,
			// so file and console listener changes never interleave with tracing.
			bool retVal;
			try
			{	
				Monitor.Enter(AccessLock);
				retVal = This.InternalInitFileTrace(path, filename);
			}
			finally
			{	
				Monitor.Exit(AccessLock);
			}
			return retVal;
		}

		/// <summary>
		/// Closes tracing to a File.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		public static bool CloseFileTrace()
		{
			bool retVal;
			try
			{
				Monitor.Enter(AccessLock);
				retVal = This.InternalCloseFileTrace();
			}
			finally
			{
				Monitor.Exit(AccessLock);
			}
			return retVal;
		}


		/// <summary>
		/// Initializes tracing to Console.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		public static bool InitConsoleTrace()
		{
			bool retVal;
			try
			{
				Monitor.Enter(AccessLock);
				retVal = This.InternalInitConsoleTrace();
			}
			finally
			{
				Monitor.Exit(AccessLock);
			}
			return retVal;
		}


		/// <summary>
		/// Closes tracing to the Console.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		public static bool CloseConsoleTrace()
		{
			bool retVal;
			try
			{
				Monitor.Enter(AccessLock);
				retVal = This.InternalCloseConsoleTrace();
			}
			finally
			{
				Monitor.Exit(AccessLock);
			}
			return retVal;
		}


		/// <summary>
		/// Closes all tracing gracefully.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		public static bool CloseAll()
		{
			// Console and file are closed under a single lock hold, so no trace line can land
			// between the two closes.
			bool retVal;
			try
			{
				Monitor.Enter(AccessLock);
				retVal = This.InternalCloseAll();
			}
			finally
			{
				Monitor.Exit(AccessLock);
			}
			return retVal;
		}


		/// <summary>
		/// Tells if there is a log file open.
		/// </summary>
		public static bool HasLogFile
		{
			// Reflects only the file listener. The console listener has no equivalent flag.
			get{return _fileListener != null ? true : false;}
		}

		#endregion Static public methods

		#region Static public methods - wrappers for tracing

		/// <summary>
		/// Traces data provided with a format string.
		/// </summary>
		/// <param name="level">Trace level</param>
		/// <param name="format">Format string</param>
		/// <param name="obj1">First object to output</param>
		/// <param name="obj2">Second object to output</param>
		[Conditional("SCOMM_TRACE")]
		public static void TraceOut(System.Diagnostics.TraceLevel level, string format, object obj1, object obj2)
		{
			// Because of [Conditional("SCOMM_TRACE")], calls to these overloads are compiled in
			// only in files that define SCOMM_TRACE, which is why the calling files define it at
			// the top.
			try
			{
				Monitor.Enter(AccessLock);
				This.InternalTraceOut(level, format, obj1, obj2);
			}
			finally
			{
				Monitor.Exit(AccessLock);
			}
		}


		/// <summary>
		/// Traces data provided with a format string.
		/// </summary>
		/// <param name="level">Trace level</param>
		/// <param name="format">Format string</param>
		/// <param name="obj">Object to output</param>
		[Conditional("SCOMM_TRACE")]
		public static void TraceOut(System.Diagnostics.TraceLevel level, string format, object obj)
		{
			try
			{
				Monitor.Enter(AccessLock);
				This.InternalTraceOut(level, format, obj);
			}
			finally
			{
				Monitor.Exit(AccessLock);
			}
		}

		
		/// <summary>
		/// Traces data provided as a string.
		/// </summary>
		/// <param name="level">Trace level</param>
		/// <param name="message">The string to trace</param>
		[Conditional("SCOMM_TRACE")]
		public static void TraceOut(System.Diagnostics.TraceLevel level, string message)
		{
			try
			{
				Monitor.Enter(AccessLock);
				This.InternalTraceOut(level, message);
			}
			finally
			{
				Monitor.Exit(AccessLock);
			}
		}

		#endregion Static public methods


		#region Methods

		#region Class support methods

		/// <summary>
		/// Initializes tracing to a file.
		/// </summary>
		/// <param name="path">The path (directory) for the trace file.</param>
		/// <param name="filename">The name of the trace file.</param>
		/// <returns>True if successful; otherwise false.</returns>		
		private bool InternalInitFileTrace(string path, string filename)
		{
			// Resolves the target file from four path and filename combinations. Empty or
			// whitespace values fall back to the assembly directory and to SMAPiTrace.txt. For
			// example, ("C:\logs", "") gives C:\logs\SMAPiTrace.txt, and ("", "a.txt") gives
			// <assembly dir>\a.txt.
			string finalFile=null;
			const string defaultFilename = "SMAPiTrace.txt";

			string finalPath = null; 
			string filenameToUse = null;  
			FileStream stream = null;

			try
			{	
				// Calling this while a file listener exists is not an error: it traces a warning
				// and returns true.
				if(_fileListener == null)
				{
					if(!HasLogFile)
					{
						//Prepare something to trace
						finalFile = "";
						
						//Prepare the filename part of the final filename
						if(path == null) path = string.Empty;
						// Null arguments are treated like empty ones, so InitFileTrace(null, null)
						// selects the default directory and file name.
						if(filename == null) filename = string.Empty;
						finalPath = path.Trim();
						filenameToUse = filename.Trim();

						//Handle combinations of empty/non empty filename and path and produce the final filename.
						if(finalPath != string.Empty && filenameToUse != string.Empty)
						{
							//path+filename
							if(finalPath.EndsWith("\\") == false) finalFile = finalPath + "\\" + filenameToUse;
							else finalFile = finalPath + filenameToUse;
						}
						else if(finalPath != string.Empty && filenameToUse == string.Empty)
						{
							//path+deffilename
							if(finalPath.EndsWith("\\") == false) finalFile = finalPath + "\\" + defaultFilename;
							else finalFile = finalPath + defaultFilename;
						}
						else if(finalPath == string.Empty && filenameToUse != string.Empty)
						{ 
							//defpath+filename
							finalPath = MakeFullyQualifiedPath("");
							// No separator is added here because MakeFullyQualifiedPath("")
							// already ends with a backslash.
							finalFile = finalPath + filenameToUse;
						}
						else
						{
							//defpath+deffilename
							finalPath = MakeFullyQualifiedPath("");
							finalFile = finalPath + defaultFilename;
						}
						
						//Reinit file
						if(File.Exists(finalFile) == true) File.Delete(finalFile);

						//Does the path so far exist?
						if(Directory.Exists(finalPath) == false)
						{
							// The existence check tests the directory part only. A file that
							// already existed at finalFile has been deleted by this point, even
							// when this returns false.
							SmapiTracer.TraceOut(TraceLevel.Warning, "Cannot start tracing to file. The path \"" + finalPath + "\" does not exist.");
							return false;
						}
						
						//OPEN FILE
						stream = File.Create(finalFile);
						// File.Create truncates or creates the file. The stream is owned by the
						// listener and is closed through InternalCloseFileTrace.
						_fileListener = new TextWriterTraceListener(stream);
						Trace.Listeners.Add(_fileListener);
						// AutoFlush is process-wide for System.Diagnostics.Trace, so every
						// listener is flushed after each write, not only this one.
						Trace.AutoFlush = true;

						// This is written after the listener is added, so the line itself reaches
						// the new file when the level allows Info.
						SmapiTracer.TraceOut(TraceLevel.Info, "Tracing to file: " + finalFile + ".");
					}//end if(!HasLogFile)
				}
				else //if(_fileListener == null)
				{
					//A Trace listener was already initialized.
					TraceOut(TraceLevel.Warning, "Already tracing to file.");					
				}//end if(_fileListener == null)
			
				return true;
			}
			catch(DirectoryNotFoundException)
			{
				SmapiTracer.TraceOut(TraceLevel.Warning, "Initialization of tracing to file failed. Directory not found.");
				return false;
			}
			catch(Exception)
			{
				TraceOut(TraceLevel.Error, "Initialization of tracing to file failed.");
				return false;
			}
		}//end InitFileTrace


		/// <summary>
		/// Closes tracing to a File.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		private bool InternalCloseFileTrace()
		{
			// Closing when no file listener exists does nothing and returns true.
			try
			{
				if (_fileListener != null)
				{
					//FINALIZE
					Trace.Flush();
					_fileListener.Flush();
					_fileListener.Close();
					// Clearing the field is what allows a later InitFileTrace to open a new file.
					_fileListener = null;
				}			
			}
			catch(Exception)
			{
				TraceOut(TraceLevel.Error, "Failed to close file trace.");
				return false;
			}
		
			return true;
		}//end CloseFileTrace

		
		/// <summary>
		/// Initializes tracing to Console.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		private bool InternalInitConsoleTrace()
		{
			try
			{
				if(_consoleListener == null)
				{
					// Writes to Console.Out as it is at this moment. A later Console.SetOut does
					// not redirect this listener.
					_consoleListener = new TextWriterTraceListener(System.Console.Out);
					Trace.Listeners.Add(_consoleListener);
					Trace.AutoFlush = true;

					TraceOut(TraceLevel.Info, "Tracing to console.");
				}
				else //if(_consoleListener == null)
				{
					//A Trace listener was already initialized.
					TraceOut(TraceLevel.Warning, "Already tracing to console.");					
				}//end if(_consoleListener == null)
			}
			catch(Exception)
			{
				TraceOut(TraceLevel.Error, "Initialization of tracing to console failed.");
				return false;
			}

			return true;
		}//end InitConsoleTrace


		/// <summary>
		/// Closes tracing to the Console.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		private bool InternalCloseConsoleTrace()
		{
			try
			{
				if(_consoleListener != null)
				{
					//FINALIZE
					Trace.Flush();
					_consoleListener.Flush();
					// The listener is removed rather than closed, because closing it would also
					// close the writer it wraps, which here is Console.Out.
					Trace.Listeners.Remove(_consoleListener);
					_consoleListener = null;
				}			
			}
			catch(Exception)
			{
				TraceOut(TraceLevel.Error, "Failed to close console trace.");
				return false;
			}
		
			return true;
		}//end CloseConsoleTrace


		/// <summary>
		/// Closes all tracing gracefully.
		/// </summary>
		/// <returns>True if successful; otherwise false.</returns>
		private bool InternalCloseAll()
		{
			// Both results are computed before they are combined, so a failure closing the console
			// still lets the file close.
			bool consoleClosed = InternalCloseConsoleTrace();
			bool filesClosed = InternalCloseFileTrace();
			
			return ((consoleClosed && filesClosed) ? true : false );
		}//end InternalCloseAll

		#endregion Class support methods

		#endregion Methods

	}//end class SmapiTracer
}//end namespace
