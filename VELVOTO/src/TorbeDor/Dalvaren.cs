/*
 * Wraps UnityEngine.Debug logging behind conditional-compilation symbols so each severity can be
 * removed from builds. Calls to any method marked Conditional vanish, arguments included, from
 * callers compiled without one of its listed symbols. Listing several symbols on one method means
 * any one of them keeps the call. This gives tiers: DALVAREN_LOG_VERBOSE keeps every level,
 * DALVAREN_LOG_WARNING keeps warnings and errors, and DALVAREN_LOG_ERROR keeps only errors.
 */
using System;
using System.Diagnostics;
using TorbeDor;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace TorbeDor
{
    public static class Dalvaren
    {
        /// <summary>
        /// Carries no Conditional attribute, so it logs whatever symbols are defined; use it for
        /// messages that must stay in stripped builds.
        /// </summary>
        public static void LogForce(object msg)
        {
            Debug.Log(msg);
        }

        /// <summary>
        /// Informational output exists only under DALVAREN_LOG_VERBOSE; with that symbol undefined,
        /// argument expressions at call sites are not evaluated either, so any side effects there
        /// disappear too.
        /// </summary>
        [Conditional("DALVAREN_LOG_VERBOSE")]
        public static void Log(object msg)
        {
            Debug.Log(msg);
        }

        [Conditional("DALVAREN_LOG_VERBOSE")]
        public static void LogFormat(string format, params object[] args)
        {
            Debug.LogFormat(format, args);
        }

        [Conditional("DALVAREN_LOG_VERBOSE")]
        public static void Log(object msg, UnityEngine.Object context)
        {
            Debug.Log(msg, context);
        }

        [Conditional("DALVAREN_LOG_VERBOSE")]
        public static void LogFormat(string format, UnityEngine.Object context, params object[] args)
        {
            // Unity's overload takes the context object before the format string, hence the
            // reordered arguments.
            Debug.LogFormat(context, format, args);
        }


        [Conditional("DALVAREN_LOG_WARNING"), Conditional("DALVAREN_LOG_VERBOSE")]
        public static void LogWarning(object msg)
        {
            Debug.LogWarning(msg);
        }

        [Conditional("DALVAREN_LOG_VERBOSE"),Conditional("DALVAREN_LOG_WARNING")]
        public static void LogWarningFormat(string format, params object[] args)
        {
            Debug.LogWarningFormat(format, args);
        }

        [Conditional("DALVAREN_LOG_WARNING"), Conditional("DALVAREN_LOG_VERBOSE")]
        public static void LogWarning(object msg, UnityEngine.Object context)
        {
            Debug.LogWarning(msg, context);
        }

        [Conditional("DALVAREN_LOG_WARNING"), Conditional("DALVAREN_LOG_VERBOSE")]
        public static void LogWarningFormat(string format, UnityEngine.Object context, params object[] args)
        {
            Debug.LogWarningFormat(context, format, args);
        }


        /// <summary>
        /// Errors are kept by any of the three symbols, so defining only DALVAREN_LOG_ERROR yields
        /// error output alone.
        /// </summary>
        [Conditional("DALVAREN_LOG_WARNING"), Conditional("DALVAREN_LOG_VERBOSE"), Conditional("DALVAREN_LOG_ERROR")]
        public static void LogError(object msg)
        {
            Debug.LogError(msg);
        }

        [Conditional("DALVAREN_LOG_WARNING"), Conditional("DALVAREN_LOG_VERBOSE"), Conditional("DALVAREN_LOG_ERROR")]
        public static void LogErrorFormat(string format, params object[] args)
        {
            Debug.LogErrorFormat(format, args);
        }

        [Conditional("DALVAREN_LOG_WARNING"), Conditional("DALVAREN_LOG_VERBOSE"), Conditional("DALVAREN_LOG_ERROR")]
        public static void LogError(object msg, UnityEngine.Object context)
        {
            Debug.LogError(msg, context);
        }

        [Conditional("DALVAREN_LOG_WARNING"), Conditional("DALVAREN_LOG_VERBOSE"), Conditional("DALVAREN_LOG_ERROR")]
        public static void LogErrorFormat(string format, UnityEngine.Object context, params object[] args)
        {
            Debug.LogErrorFormat(context, format, args);
        }
    }
}
