using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    // The parsers hand this class on as IStringParsingError.
    public partial class StringParsingError : IStringParsingError
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="code">
        /// <see cref="IGenericError.Code"/>.
        /// </param>
        /// <remarks>
        /// <para>
        /// The message is the default message made for the code.
        /// </para>
        /// </remarks>
        public StringParsingError([NotNull] Enum code)
            : this(code, MakeDefaultMessage(code))
        {
            Contract.Requires<ArgumentNullException>(code != null, "code");
        }
    }
}
