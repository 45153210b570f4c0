/*
 * Parses start-up arguments into a demo file path, a job type and a SPA action, and builds a
 * readable report of what it found in DisplayText. ParseStartupParameters walks the list flag by
 * flag and hands each value-taking flag to a helper. The helper advances the shared index by
 * reference to consume its value, and the loop's own increment then moves past it. Results live in
 * named thread data slots, so they are visible only on the thread that ran the parse. Errors do
 * not stop the loop, except help, which replaces the report and returns at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace MIROTO
{
    internal class ParseArgumentHandler
    {
        private const string Indent = "\t";

        /// <summary>
        /// Created once by the static constructor, but the constructor stays public. Because all
        /// results sit in named thread slots, any instances used on the same thread read and
        /// overwrite the same values.
        /// </summary>
        public static ParseArgumentHandler Instance { get; private set; }

        static ParseArgumentHandler()
        {
            Instance = new ParseArgumentHandler();
        }

        readonly List<string> jobTypesCollection = new List<string>
            {
                "RepairIXRANO", 
                "Repair-IM", 
                "Repair",
                "Rebuild-IM",
                "Rebuild", 
                "Maintain", 
                "Check", 
                "Campaign",
                "BodyBuild"
            };

        /// <summary>
        /// Replaced on every parse and again when help is requested, so DisplayText reflects only
        /// the latest call.
        /// </summary>
        StringBuilder sbDisplayText = new StringBuilder();

        public ParseArgumentHandler()
        {
            IsSuccessfulledParsed = true;
            SpaActionType = "";
            JobType = "";
            DemoFile = "";
        }

        /// <summary>
        /// Results are reset first, so values from an earlier call on this thread do not carry into
        /// this one. Every argument must be non-empty, because Substring(0, 1) throws on an empty
        /// string.
        /// </summary>
        public bool ParseStartupParameters(List<string> args)
        {
            DemoFile = "";
            SpaActionType = "";
            JobType = "";
            IsSuccessfulledParsed = true;
            sbDisplayText = new StringBuilder();

            // CodeBase is a URI; only its last segment without extension is kept, e.g.
            // "MIROTO_Runner".
            string application = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().GetName().CodeBase);
            const string titleFormat = "Starting up {0}. Use -H to view help information\r";
            sbDisplayText.AppendFormat(titleFormat, application);

            // With no arguments the result is true and the report holds only the title line.
            if (args.Count() > 0)
            {

                int i = 0;
                while (i < args.Count())
                {
                    string parameter = args[i];

                    bool ok = true;

                    // An argument without a preceding flag marks the parse as failed, but parsing
                    // continues with the next argument.
                    if (parameter.Substring(0, 1) != "-")
                    {
                        sbDisplayText.AppendFormat("Expecting a flag. Found '{0}'.\r", parameter);
                        i++;
                        IsSuccessfulledParsed = false;
                        continue;
                    }

                    // The flag is echoed upper-cased and followed by a tab, so the helper's value
                    // or error message lands on the same report line. For example, "-jt Repair"
                    // gives -JT, a tab, then Repair.
                    sbDisplayText.AppendFormat("{0}{1}", parameter.ToUpper(), Indent);

                    switch (parameter.ToUpper())
                    {
                        case "-HELP":
                        case "-H":
                        case "-?":
                        {
                            // Help discards everything reported so far and ignores the remaining
                            // arguments. It returns false, like a failed parse.
                            sbDisplayText = new StringBuilder();
                            sbDisplayText.Append("Usage information\r");
                            sbDisplayText.Append("\t-? -H -Help\tDisplay this message\r");
                            sbDisplayText.Append("\t-DF\t\tSpecify a demo file\r");
                            sbDisplayText.AppendFormat("\t-JT\t\tSpecify a job type. Defined jobtypes are: {0}\r", CreateStringFromList(jobTypesCollection));
                            IsSuccessfulledParsed = false;
                            return false;
                        }
                        case "-DF":
                            ok = ParseDemoFile(args, ref i);
                            break;
                        case "-JT":
                            ok = ParseJobType(args, ref i);
                            break;
                        case "-SPA":
                            ok = ParseSpaDialog(args, ref i);
                            break;
                        default:
                            sbDisplayText.AppendLine("UNKNOWN PARAMETER");
                            ok = false;
                            break;
                    }

                    if (!ok)
                    {
                        IsSuccessfulledParsed = false;
                    }

                    // Moves past the current flag, and past its value when a helper consumed one.
                    // If a helper failed because the next argument was itself a flag, that flag is
                    // skipped here too and never parsed.
                    i++;
                }
            }
            else
            {
                IsSuccessfulledParsed = true;
            }
            return IsSuccessfulledParsed;
        }

        private static string CreateStringFromList(IEnumerable<string> list)
        {
            string stringList = "";
            foreach (var item in list)
            {
                if (!string.IsNullOrEmpty(stringList))
                {
                    // Joins items with a comma and a space, so ["Repair", "Check"] gives "Repair,
                    // Check", and an empty list gives an empty string.
                    stringList += ", ";
                }
                stringList += item;
            }
            return stringList;
        }

        private bool ParseSpaDialog(IList<string> args, ref int index)
        {
            // Moves onto the value. On success the caller's index points at it, so the main loop's
            // increment passes over it.
            index++;

            if (index >= args.Count)
            {
                sbDisplayText.Append("No parameter found.\r");
                return false;
            }

            if (args[index].Substring(0, 1) == "-")
            {
                sbDisplayText.AppendFormat("Found a flag '{0}'. Expecting a SPA type.\r", args[index]);
                return false;
            }

            // Only Cancel or Ok, in any letter case, are accepted, and the value is stored as
            // typed.
            if (string.Compare(args[index], "Cancel", true) != 0 && string.Compare(args[index], "Ok", true) != 0)
            {
                sbDisplayText.AppendFormat("SPA action type not found ==> {0}\r", args[index]);
                return false;
            }

            SpaActionType = args[index];
            sbDisplayText.Append(SpaActionType + "\r");
            return true;
        }

        private bool ParseJobType(IList<string> args, ref int index)
        {
            index++;

            if (index >= args.Count)
            {
                sbDisplayText.Append("No parameter found.\r");
                return false;
            }

            if (args[index].Substring(0, 1) == "-")
            {
                sbDisplayText.AppendFormat("Found a flag '{0}'. Expecting a job type.\r", args[index]);
                return false;
            }

            if (!ExistsJobType(args[index]))
            {
                sbDisplayText.AppendFormat("Job type not found ==> {0}\r", args[index]);
                return false;
            }

            JobType = args[index];
            sbDisplayText.Append(JobType + "\r");
            return true;
        }

        private bool ParseDemoFile(IList<string> args, ref int index)
        {
            index++;

            if (index >= args.Count)
            {
                sbDisplayText.Append("No parameter found.\r");
                return false;
            }

            if (args[index].Substring(0, 1) == "-")
            {
                sbDisplayText.AppendFormat("Found a flag '{0}'. Expecting a filename (with or without path).\r", args[index]);
                return false;
            }

            // The path is checked against the file system at parse time, and relative paths
            // resolve against the current directory.
            if (!File.Exists(args[index]))
            {
                sbDisplayText.AppendFormat("File not found ==> {0}\r", args[index]);
                return false;
            }

            DemoFile = args[index];
            sbDisplayText.AppendFormat("{0}\r", DemoFile);
            return true;
        }

        private bool ExistsJobType(string typeOfJob)
        {
            // Compares without regard to case, so "check" matches "Check". The caller stores the
            // argument as given, not in the list's spelling.
            return jobTypesCollection.Any(job => string.Compare(job, typeOfJob, true) == 0);
        }

        public string DisplayText
        {
            get
            {
                return sbDisplayText.ToString();
            }
        }


        public string DemoFile
        {
            get
            {
                // GetNamedDataSlot returns the same slot for a given name on every call, but the
                // stored value is per thread, so a read on a thread that never set it returns
                // null.
                return (string)Thread.GetData(Thread.GetNamedDataSlot("DemoFile"));
            }
            private set
            {
                Thread.SetData(Thread.GetNamedDataSlot("DemoFile"), value);
            }
        }

        public string JobType
        {
            get
            {
                return (string)Thread.GetData(Thread.GetNamedDataSlot("JobType"));
            }
            private set
            {
                Thread.SetData(Thread.GetNamedDataSlot("JobType"), value);
            }
        }

        public string SpaActionType
        {
            get
            {
                return (string)Thread.GetData(Thread.GetNamedDataSlot("SpaActionType"));
            }
            private set
            {
                Thread.SetData(Thread.GetNamedDataSlot("SpaActionType"), value);
            }
        }

        public bool IsSuccessfulledParsed
        {
            get
            {
                return (bool)Thread.GetData(Thread.GetNamedDataSlot("IsSuccessfulledParsed"));
            }
            private set
            {
                Thread.SetData(Thread.GetNamedDataSlot("IsSuccessfulledParsed"), value);
            }
        }
    }
}
