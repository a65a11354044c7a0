using System.Runtime.InteropServices;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Parsing
{
    /// <summary>
    /// Scanner interface.
    /// </summary>
    /// <typeparam name="TToken">The type of tokens the scanner can handle.</typeparam>
    [ComVisible(false)]
    public interface IScanner<out TToken>
    {
        /// <summary>
        /// Indicates whether scanning has reached end of its input string.
        /// </summary>
        /// <value>
        /// <c>true</c> if scanning has reached the end of its input string; otherwise, <c>false</c> .
        /// </value>
        bool AtEnd { get; }

        /// <summary>
        /// Gets the token scanned by the current read operation.
        /// </summary>
        /// <value>
        /// The token scanned by the current read operation.
        /// </value>
        [CanBeNull]
        TToken Current { get; }

        /// <summary>
        /// Advances the reader to the next token.
        /// </summary>
        void Advance();
    }
}
