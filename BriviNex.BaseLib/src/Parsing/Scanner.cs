using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Parsing
{
    // Not exposed to COM, since generic types cannot be used through COM.
    [ComVisible(false)]
#pragma warning disable 1591
    public class Scanner<TToken> : IScanner<TToken>
#pragma warning restore 1591
    {
        /// <summary>
        /// Constructor (for internal use).
        /// </summary>
        /// <param name="enumerator">
        /// The enumerator that will be used internally to enumerate the tokens.
        /// </param>

        public Scanner([NotNull] IEnumerator<TToken> enumerator)
        {
            // The scanner keeps the enumerator and advances it for its whole life; the caller must
            // not move it elsewhere.
            Contract.Requires<ArgumentNullException>(enumerator != null, "enumerator");

            _enumerator = enumerator;
            // Primes the first token so that Current is valid right away. For an empty
            // enumeration, AtEnd is true from the start.
            InternalAdvance();
        }


        /// <summary>
        /// True if at end (after the last token).
        /// </summary>

        #pragma warning disable 1591
        public bool AtEnd
            #pragma warning restore 1591
        {
            // Set only by InternalAdvance. Once true it stays true, because Advance returns early
            // after that.
            get;
#pragma warning disable 1591
            private set;
#pragma warning restore 1591
        }


        /// <summary>
        /// The current token, i.e. the token that will be returned by the next Next() call.
        /// </summary>

        #pragma warning disable 1591
        public TToken Current
        {
            // Returns default(TToken) once at the end, so a default value cannot be told apart
            // from a real token without checking AtEnd.
            get { return _current; }
        }
        #pragma warning restore 1591


        /// <summary>
        /// Advances the scanner to the next token in the enumeration (if not already at end).
        /// </summary>

        #pragma warning disable 1591
        public void Advance()
        {
            // Guards against calling MoveNext again after the enumerator has finished.
            if (AtEnd)
                return;

            InternalAdvance();
        }
        #pragma warning restore 1591


        private void InternalAdvance()
        {
            // AtEnd and _current are updated together, so they never describe different positions.
            AtEnd = ! _enumerator.MoveNext();
            // The enumerator's Current is not read after MoveNext returns false, because its value
            // is undefined at that point.
            _current = AtEnd ? default(TToken) : _enumerator.Current;
        }

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TToken _current;

        [NotNull]
        private readonly IEnumerator<TToken> _enumerator;


        /// <summary>
        /// Returns a text string representation of this scanner.
        /// </summary>

        public override string ToString()
        {
            // Checked first because Current holds only a default value at the end.
            if (AtEnd)
                return "AtEnd";
            // Invariant culture keeps the text the same on every machine. A null token prints as
            // an empty string.
            return String.Format(CultureInfo.InvariantCulture, "Current: {0}", Current);
        }
    }
}
