using System;
using System.Diagnostics;

namespace COA.Infrastructure.Common.Exceptions
{
    /// <summary>
    /// Handling of exceptions by layer policy ("DataAccess", "BusinessLogic", "Presentation").
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Writes the exception to the trace log under the policy name and tells the caller
        /// whether to rethrow it (true). Every policy asks for the rethrow; a Presentation caller
        /// shows the error instead.
        /// </summary>
        public static bool ProcessException(Exception exception, string policyName)
        {
            Trace.TraceError("{0}: {1}", policyName, exception);
            return true;
        }
    }
}
