/*
 * Writes trace events to a System.Diagnostics TraceSource and also sends each one to the Log
 * class, with a log severity chosen from the event type. The first TraceData overload does both
 * steps. The collection overload first turns its items into one timestamped string and then calls
 * that overload. The Verbose, Error, Critical and Information helpers only fix the event type and
 * use an id of 0. The only shared state is the Guide source, which is created on first use.
 */
using System;
using Ixrano.Sdp.LogHandler;
using System.Diagnostics;
using System.Collections;
using System.Text;

namespace Ixrano.Sdp.ECU.Diagnostics
{
    /// <summary>
    /// Provides the trace source and helper methods that write trace events
    /// and pass them on to the log.
    /// </summary>
    public class TraceSources
    {
        /// <summary>
        /// Starts as null and is filled by the first read of Guide.
        /// </summary>
        private static TraceSource _guideSource = null;
        public static TraceSource Guide
        {
            get
            {
                // Created lazily, so every later read returns the same instance and its listeners.
                if (_guideSource == null)
                {
                    _guideSource = CreateTraceSource("Ixrano.Sdp.ECU.GuidedMethod");
                }
                return _guideSource;
            }
        }

        /// <summary>
        /// Traces the data.
        /// </summary>
        /// <param name="traceSource">The trace source.</param>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="id">The id.</param>
        /// <param name="message">The message.</param>
        public static void TraceData(System.Diagnostics.TraceSource traceSource, TraceEventType eventType, int id, string message)
        {
            // The event goes to the trace source's listeners before the log write, so both receive
            // the same message text.
            traceSource.TraceEvent(eventType, id, message);

            // Maps trace severity to log severity. Critical becomes fatal and Verbose becomes the
            // developer log.
            switch (eventType)
            {
                case TraceEventType.Critical:
                    Log.WriteFatalLogEvent(message);
                    break;
                case TraceEventType.Error:
                    Log.WriteErrorLogEvent(message);
                    break;
                case TraceEventType.Warning:
                    Log.WriteWarningLogEvent(message);
                    break;
                case TraceEventType.Information:
                    Log.WriteInfoLogEvent(message);
                    break;
                case TraceEventType.Verbose:
                    Log.WriteDeveloperLogEvent(message);
                    break;
                // Any other event type, such as Start, Stop, Suspend, Resume or Transfer, is
                // logged as info.
                default:
                    Log.WriteInfoLogEvent(message);
                    break;
            }
        }

        /// <summary>
        /// Builds a single line and traces it. For message "Read" and items 1, null, 3 the text is
        /// "&lt;now&gt; Read{ 1, null, 3 }". There is no space before the brace. A null collection
        /// gives "&lt;now&gt; Readnull" and an empty one gives "&lt;now&gt; Read{ empty }".
        /// </summary>
        public static void TraceData(System.Diagnostics.TraceSource traceSource, TraceEventType eventType, int id, string message, ICollection collection)
        {
            StringBuilder sb = null;
            IEnumerator i = null;
            int index;
            Object o = null;

            sb = new StringBuilder();
            // Local time, formatted with the current culture.
            sb.Append(System.DateTime.Now.ToString());
            sb.Append(" " + message);

            if (collection == null)
            {
                sb.Append("null");
            }
            else if (collection.Count == 0)
            {
                sb.Append("{ empty }");
            }
            else
            {
                index = 0;
                sb.Append("{ ");
                i = collection.GetEnumerator();
                try
                {
                    while (i.MoveNext())
                    {
                        o = i.Current;
                        // The separator goes only before the second and later items, so the list
                        // has no leading or trailing comma.
                        if (index != 0) 
                        {
                            sb.Append(", ");
                        }
                        // A null item is written as "null" instead of throwing on ToString.
                        sb.Append(o == null ? "null" : o.ToString());
                        index++;
                    }
                }
                finally
                {
                    // IEnumerator does not derive from IDisposable, but some enumerators implement
                    // it. This disposes them the way foreach would, even when an item's ToString
                    // throws.
                    IDisposable disposable = i as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                sb.Append(" }");
            }
            TraceData(TraceSources.Guide, eventType, id, sb.ToString());
        }

        /// <summary>
        /// Traces the data verbose.
        /// </summary>
        /// <param name="traceSource">The trace source.</param>
        /// <param name="message">The message.</param>
        public static void TraceDataVerbose(System.Diagnostics.TraceSource traceSource, string message)
        {
            // Each helper passes event id 0, so events from the helpers cannot be told apart by
            // id.
            TraceData(traceSource, TraceEventType.Verbose, 0, message);
        }

        public static void TraceDataVerbose(System.Diagnostics.TraceSource traceSource, string message, ICollection collection)
        {
            TraceData(traceSource, TraceEventType.Verbose, 0, message, collection);
        }

        /// <summary>
        /// Traces the data error.
        /// </summary>
        /// <param name="traceSource">The trace source.</param>
        /// <param name="message">The message.</param>
        public static void TraceDataError(System.Diagnostics.TraceSource traceSource, string message)
        {
            TraceData(traceSource, TraceEventType.Error, 0, message);
        }

        /// <summary>
        /// Traces the data critical.
        /// </summary>
        /// <param name="traceSource">The trace source.</param>
        /// <param name="message">The message.</param>
        public static void TraceDataCritical(System.Diagnostics.TraceSource traceSource, string message)
        {
            TraceData(traceSource, TraceEventType.Critical, 0, message);
        }

        /// <summary>
        /// Traces the data information.
        /// </summary>
        /// <param name="traceSource">The trace source.</param>
        /// <param name="message">The message.</param>
        public static void TraceDataInformation(TraceSource traceSource, string message)
        {
            TraceData(traceSource, TraceEventType.Information, 0, message);
        }

        public static void TraceDataInformation(TraceSource traceSource, string message, ICollection collection)
        {
            TraceData(traceSource, TraceEventType.Information, 0, message, collection);
        }

        /// <summary>
        /// Creates the source of the trace.
        /// </summary>
        /// <param name="sourceName">Name of the source.</param>
        private static TraceSource CreateTraceSource(string sourceName)
        {
            // A Verbose level lets every severity through the source's own switch. Listeners may
            // still filter further.
            return new TraceSource(sourceName, SourceLevels.Verbose);
        }
    }
}
