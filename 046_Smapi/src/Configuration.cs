#define SCOMM_TRACE
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Smapi.Utils;

namespace Smapi
{
	/// <summary>
	/// Process-wide settings, read once by the static constructor. There is no way to reload them
	/// afterwards.
	/// </summary>
	public class Configuration
	{
		#region Configured values
		private static bool _usingExceptions = false;
		private static System.Diagnostics.TraceLevel _initialTraceLevel = System.Diagnostics.TraceLevel.Off;

		#endregion Configured values

		#region Static Constructor
		/// <summary>
		/// Any reading of UsingExceptions or InitialLevelOfTracing triggers ReadConfigData,
		/// including from within SmapiTracer's own static constructor.
		/// </summary>
		static Configuration()
		{
			ReadConfigData();
		}

		#endregion Static Constructor

		#region Static properties

		public static bool UsingExceptions
		{
			get{return _usingExceptions;}
		}

		public static TraceLevel InitialLevelOfTracing
		{
			get{return _initialTraceLevel;}
		}


		#endregion Static properties


		#region Configuration methods

		/// <summary>
		/// Reads information from configuration file (SMAPi.config) and stores 
		/// information in the members variables of the class.
		/// </summary>
		private static void ReadConfigData()
		{
			string traceLevel = null;
			string tracingTo = null;
			string usingExceptions = null;
			
			const string key_TraceLevel = "SMAPiTraceLevel";
			const string key_TracingTo = "SMAPiTraceTo";
			const string key_UsingExceptions = "SMAPiUsingExceptions";
			
			string configFile;
			XmlDocument xmlDocument = null;
			XmlNode subNode;
			string key;
			string val;

			//Initialize
			traceLevel = String.Empty;
			tracingTo = String.Empty;
			usingExceptions = String.Empty;

			try
			{
				// This is a relative path, so it is resolved against the current working
				// directory, not the assembly's folder. When the file is present, the application
				// config file is not consulted at all.
				configFile = "SMAPi.config";
				//If there is a xml configuration file, get the Smapi configuration values from there.
				if(File.Exists(configFile) == true)
				{
					xmlDocument = new XmlDocument(); 
					// With no resolver, external DTDs and entities referenced by the file are not
					// fetched.
					xmlDocument.XmlResolver = null;
					xmlDocument.Load(configFile);
					XmlNodeList nodeList = xmlDocument.SelectNodes("/configuration/appSettings/add");
					
					// For a key that appears more than once, the last occurrence wins.
					foreach(XmlNode node in nodeList)
					{
						key = string.Empty;
						val = string.Empty;
						// If an add element lacks a key or value attribute, the access throws, and
						// the outer catch then skips everything below. Values collected so far are
						// not applied, and the defaults remain.
						key = node.Attributes["key"].InnerText;
						val = node.Attributes["value"].InnerText;
						if(key == key_TraceLevel)
						{
							traceLevel = val;
						}
						else if(key == key_TracingTo)
						{
							tracingTo = val;
						}
						else if(key == key_UsingExceptions)
						{
							usingExceptions = val;
						}

					}//end foreach(XmlNode node in nodeList)
				}
				else
				{
					//ELSE, (If there is no xml configuration file) try to get the Scomm configuration values from the default app config file
					traceLevel = (string)ConfigurationSettings.AppSettings[key_TraceLevel];
					// AppSettings yields null for missing keys, which the Length checks below
					// accept.
					tracingTo = (string)ConfigurationSettings.AppSettings[key_TracingTo];
					usingExceptions = (string)ConfigurationSettings.AppSettings[key_UsingExceptions];
				}


				if(traceLevel != null && traceLevel.Length != 0)
				{
				
					//TRACE LEVEL
					traceLevel = traceLevel.ToUpper();
					// The comparison ignores case because of ToUpper. Unrecognized text falls back
					// to Off, the same as having no setting.
					if(traceLevel == "OFF") _initialTraceLevel = TraceLevel.Off;
					else if(traceLevel == "ERROR") _initialTraceLevel = TraceLevel.Error;
					else if(traceLevel == "WARNING") _initialTraceLevel = TraceLevel.Warning;
					else if(traceLevel == "INFO") _initialTraceLevel = TraceLevel.Info;
					else if(traceLevel == "VERBOSE") _initialTraceLevel = TraceLevel.Verbose;
					else _initialTraceLevel = TraceLevel.Off;
				}

				if(tracingTo != null && tracingTo.Length != 0)
				{
					//TRACING TO
					tracingTo = tracingTo.ToUpper();
					// Each target is opened at the default location (assembly directory,
					// SMAPiTrace.txt). Unrecognized values open nothing.
					if(tracingTo == "FILE") SmapiTracer.InitFileTrace(null, null);
					else if(tracingTo == "CONSOLE") SmapiTracer.InitConsoleTrace();
					else if(tracingTo == "FILEANDCONSOLE" || tracingTo == "CONSOLEANDFILE")
					{
						SmapiTracer.InitConsoleTrace();
						SmapiTracer.InitFileTrace(null, null);
					}
				}

				if(usingExceptions != null && usingExceptions.Length != 0)
				{
					//USING EXCEPTIONS
					usingExceptions = usingExceptions.ToUpper();
					// Any non-empty value other than FALSE, in any case, turns exceptions on.
					if(usingExceptions == "FALSE") SetUsingExceptions(false);
					else SetUsingExceptions(true);
				}


			}
			catch(Exception e)
			{
				string strMsg;
				// Failures are only traced, never rethrown, so a bad config file leaves the
				// defaults: exceptions off and tracing Off.
				strMsg = String.Format("CAppFactory::ReadConfigData: {0}.", e.Message);
				SmapiTracer.TraceOut(TraceLevel.Error, strMsg);
			}
		}//end ReadConfigData

		#endregion Configuration methods

		
		#region Methods

		/// <summary>
		/// Specify if the CScommX components shall throw exceptions or not when errors are encountered.
		/// </summary>
		private static void SetUsingExceptions(bool usingExceptions)
		{
			// The message is traced before the field is set. It appears only if a listener is open
			// and the switch level allows Info at that moment.
			if(usingExceptions == true) SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Info, "SMAPi is set to use exception error handling.");
			else SmapiTracer.TraceOut(System.Diagnostics.TraceLevel.Info, "SMAPi is set to NOT use exception error handling.");

			_usingExceptions = usingExceptions;
		}//end SetUsingExceptions

		#endregion Methods


	}//end class Configuration
}//end namespace
