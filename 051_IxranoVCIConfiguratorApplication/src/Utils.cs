/*
 * Provides helpers that walk a WPF visual tree, and a helper that finds the process named by
 * Sdp3ProcessName. The tree walkers are lazy, depth-first iterators: each child is yielded before
 * its own descendants, and every level nests one more iterator. GetSDP3ProcessId first tries a
 * single integer argument as a process id and accepts it only when that process exists and its
 * name matches. Every other case falls through to a search by name, which returns null for no
 * match, the id for one match, and throws for several.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Ixrano.Sdp.LogHandler;
using System;
using System.Windows;
using System.Windows.Media;


namespace Ixrano.VCIConfigurator.Application
{
    public static class Utils
    {
        /// <summary>
        /// Yields only descendants that are of type T, but still recurses through children of other
        /// types. For a Grid holding a Border that holds a TextBox, asking for TextBox skips the
        /// Border and still finds the TextBox.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    // Recursion runs for every child, matching or not, so matches at any depth are
                    // found. The depObj null check ends each branch.
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Untyped variant that yields every descendant, in the same depth-first order as the
        /// generic version.
        /// </summary>
        public static IEnumerable<object> FindVisualChildren(DependencyObject depObj)
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null)
                    {
                        yield return child;
                    }

                    foreach (var childOfChild in FindVisualChildren(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        public const string Sdp3ProcessName = "MIROTO";
        public const string Sdp3MutexName = "GlobalSDP3ToolSDP3ConfiguratorMutex";

        /// <summary>
        /// Get the process Id of the MIROTO process using the provided arguments.
        /// If the arguments do not hold necessary information regarding the MIROTO process Id,
        /// the list of processes will be iterated to find the MIROTO application process
        /// based on its specific process name.
        /// This method will return null if no running MIROTO process can be identified. If this is
        /// the case, it's assumed that no MIROTO process is executing.
        /// Note that an exception is thrown is multiple MIROTO process are found running.
        /// </summary>
        public static int? GetSDP3ProcessId(string[] args)
        {
            int processId;

            // Only exactly one argument is tried as a process id. Zero arguments, or more than
            // one, go straight to the search by name.
            switch (args.Length)
            {
                case 0:
                    Log.WriteInfoLogEvent("Application was started without arguments. Will check for running MIROTO process by its name.");
                    break;
                case 1:
                    // A non-numeric argument, such as "abc", only logs a warning and then leaves
                    // the switch.
                    if (!int.TryParse(args[0], out processId))
                    {
                        Log.WriteWarningLogEvent("Application was started with an argument that couldn't be parsed to an int (MIROTO process Id). Will check for running MIROTO process by its name.");
                    }
                    else
                    {
                        Log.WriteInfoLogEvent("Application was started with an argument that could be parsed to an int32. Assumes this is the process id of the MIROTO process.");

                        Process process;                        
                        try
                        {
                            // GetProcessById throws ArgumentException when no process has this id.
                            // That case is logged and handled by the name search below.
                            process = Process.GetProcessById(processId);
                        }
                        catch (ArgumentException)
                        {
                            Log.WriteWarningLogEvent(string.Format("No running process could be found with id='{0}'. Will try to find MIROTO process by its name.", processId));
                            // This break leaves the switch, not the method, so control continues
                            // at the name search.
                            break;
                        }

                        // Both names are upper-cased, so the comparison ignores case. A process
                        // named "miroto" would be accepted.
                        if (!process.ProcessName.ToUpper().Equals(Sdp3ProcessName.ToUpper()))
                        {
                            Log.WriteWarningLogEvent(string.Format("The name of process with id='{0}' does not match the MIROTO process name 'MIROTO'. Will continue to look for the MIROTO process by its name.", processId));
                        }
                        else
                        {
                            Log.WriteInfoLogEvent(string.Format("The MIROTO process was successfully identified both by its id ('{0}') and name ('MIROTO').", processId));
                            return processId;
                        }
                    }

                    break;
                default:
                    Log.WriteWarningLogEvent("Application was started with more than one argument. Will check for running MIROTO process by its name.");
                    break;
            }

            // Reached whenever the argument did not identify the process; the number of matches
            // decides the outcome.
            Process[] sdp3Processes = Process.GetProcessesByName(Sdp3ProcessName);

            switch (sdp3Processes.Length)
            {
                case 0:
                    Log.WriteInfoLogEvent("No running process with name 'MIROTO' was found. Assuming MIROTO is not running.");
                    return null;
                case 1:
                    Log.WriteInfoLogEvent("A running MIROTO process was found (process name='MIROTO').");
                    return sdp3Processes[0].Id;
                default:
                    Log.WriteErrorLogEvent("Multiple running MIROTO processes were found. Throwing application exception...");
                    // Several matches cannot be resolved to one id, so the caller receives an
                    // exception instead of null.
                    throw new ApplicationException("Multiple running MIROTO applications were found.");
            }
        }
    }
}
