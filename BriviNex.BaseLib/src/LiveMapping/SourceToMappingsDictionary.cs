using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    ///    Represents a mapping from a source to a list of mappings.
    /// </summary>
    /// <typeparam name="TSource">
    ///    Type of the source object being mapped from.
    /// </typeparam>
    /// <typeparam name="TMapping">
    ///    Type of the mappings.
    /// </typeparam>
    [Serializable]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [CLSCompliant(true)]
    public class SourceToMappingsDictionary<TSource, TMapping> : Dictionary<TSource, List<TMapping>>
    {
        /// <summary>
        ///    Initializes a new instance of the <see cref="SourceToMappingsDictionary{TSource,TMapping}" /> class.
        /// </summary>
        public SourceToMappingsDictionary()
        {
        }

        /// <summary>
        ///    Initializes a new instance of the <see cref="SourceToMappingsDictionary{TSource,TMapping}" /> class.
        /// </summary>
        /// <param name="info">
        ///    The serialization information.
        /// </param>
        /// <param name="context">
        ///    The streaming context.
        /// </param>
        protected SourceToMappingsDictionary([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor runs before this check, so a null info reaches the dictionary
            // deserialization first; the check only guarantees the argument error surfaces if the
            // base accepts it.
            if (info == null) throw new ArgumentNullException(nameof(info));
        }
    }
}
