using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Utilities
{
    /// <summary>
    /// Utilities for reporting exceptions collected from several operations.
    /// </summary>
    [ComVisible(false)]
    public static class ExceptionUtilities
    {
        /// <summary>
        /// Throws the collected exceptions, if any: the one exception itself (with its original
        /// stack trace) or an <see cref="AggregateException"/> of several.
        /// </summary>
        public static void CheckExceptions([NotNull] IEnumerable<Exception> exceptions)
        {
            Exception exception = SingleOrAggregate(exceptions);
            if (exception != null)
                ExceptionDispatchInfo.Capture(exception).Throw();
        }

        /// <summary>
        /// Combines the exceptions into one.
        /// </summary>
        /// <returns><c>null</c> for none, the one exception for one, an <see cref="AggregateException"/> of all for more.</returns>
        [CanBeNull]
        public static Exception SingleOrAggregate([NotNull] this IEnumerable<Exception> exceptions)
        {
            if (exceptions == null)
                throw new ArgumentNullException(nameof(exceptions));
            List<Exception> list = exceptions.ToList();
            switch (list.Count)
            {
                case 0:
                    return null;
                case 1:
                    return list[0];
                default:
                    return new AggregateException(list);
            }
        }
    }
}
