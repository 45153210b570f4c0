/*
 * Looks up a text by key in the Job resource group; if the text is missing or empty, it logs an
 * error and returns an empty string.
 */
using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.Job.UI
{
    public class JobUIResources
    {
        public static string GetResourceText(string key)
        {
            var resourceValue = UIResources.Get<string>("Job", key);
            if (string.IsNullOrEmpty(resourceValue))
            {
                string logmessage = "Job resource text for text identifier <" + key + "> not available.";
                Log.WriteErrorLogEvent(logmessage);
                return string.Empty;
            }
            return resourceValue;
        }
    }
}
