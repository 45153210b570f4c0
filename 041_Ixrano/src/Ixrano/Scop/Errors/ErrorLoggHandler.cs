/*
 * Appends timestamped, tab-separated lines to a text log. With no path given, it uses
 * ParameterValue.PATH_TO_ERROR_LOGG.
 */
#region Kopia
namespace Ixrano.Scop.Errors
{
    #region

    using System;
    using System.IO;

    using Ixrano.Scop.CommonPar;

    #endregion

    public class ErrorLoggHandler
	{

		public ErrorLoggHandler()
		{
		
		}

		public static void WriteToLogg(string message)
		{
			WriteToLogg(message,ParameterValue.PATH_TO_ERROR_LOGG);
		}
		
		public static void WriteToLogg(string message, string path)
		{
			// A null path writes nothing.
			if (path != null)
			{
				// The folder is created only when the file is missing.
				if (!File.Exists(path))
				{					
					Directory.CreateDirectory(Path.GetDirectoryName(path));
				}
				

				// The second argument makes the writer append, so earlier lines are kept.
				StreamWriter sw = new StreamWriter(path,true);
				sw.WriteLine(DateTime.Now.ToString()+"\t"+message);
				sw.Close();	
			}
		}
		
	}

}

#endregion
