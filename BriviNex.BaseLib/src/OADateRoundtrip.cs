using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Converts date and time values given to and taken from OLE Automation (COM) clients, which
    /// see them as DATE values: no kind, millisecond precision, and day 0 (30 December 1899)
    /// standing for <see cref="DateTime.MinValue"/>.
    /// </summary>
    [ComVisible(false)]
    public static class OADateRoundtrip
    {
        /// <summary>
        /// The date and time of OLE Automation date 0, which <see cref="DateTime.MinValue"/> becomes.
        /// </summary>
        private static readonly DateTime OADateZero = DateTime.FromOADate(0);

        /// <summary>
        /// Gives the value as an OLE Automation client gets it: rounded to what a DATE holds, of unspecified kind.
        /// </summary>
        public static DateTime Give(DateTime value)
        {
            return DateTime.FromOADate(value.ToOADate());
        }

        /// <summary>
        /// Takes a value from an OLE Automation client as a value of the given kind; DATE 0 becomes
        /// <see cref="DateTime.MinValue"/>, so that a value given out as such comes back unchanged.
        /// </summary>
        public static DateTime Take(DateTime value, DateTimeKind kind)
        {
            return DateTime.SpecifyKind((value == OADateZero) ? DateTime.MinValue : value, kind);
        }
    }
}
