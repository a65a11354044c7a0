#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic;

#endregion

namespace BriviNex.BaseLib.LiveMapping
{
    /// <summary>
    /// Contains information about one operation in a mapper.
    /// Provides representation of operations that is independent of mapping types.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class AbstractOperationContext
    {
        /// <summary>
        /// Registers an operation in the given dictionary.
        /// </summary>
        /// <typeparam name="TSource">Type of the mapping source.</typeparam>
        /// <typeparam name="TMapping">Type of the mapping.</typeparam>
        /// <param name="mapping">Mapping object.</param>
        /// <param name="operationDictionary">Target dictionary of operations.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected static void RegisterOperation<TSource, TMapping>([NotNull] TMapping mapping,
            [NotNull] SourceToMappingsDictionary<TSource, TMapping> operationDictionary)
            where TSource : AbstractMappingSource
            where TMapping : AbstractMapping
        {
            // Contract
            // ReSharper disable ExceptionNotDocumented
            Contract.Requires<ArgumentNullException>(mapping != null);
            // The mapping's own MappingSource is checked separately below, because it is the key.
            Contract.Requires<ArgumentNullException>(operationDictionary != null);
            // ReSharper restore ExceptionNotDocumented

            if (mapping.MappingSource == null)
                throw new ExecutionException(Resource1.AbstractMapper_RegisterOperation_NoMappingSource);
            // This variable is the list of mappings for the source, not the key itself.
            List<TMapping> key;
            // The double cast through object is needed because no conversion is known between
            // AbstractMappingSource and the generic TSource. It throws InvalidCastException when
            // the source is not a TSource.
            if (!operationDictionary.TryGetValue((TSource) (object) mapping.MappingSource, out key))
            {
                // The first mapping seen for a source creates that source's list.
                key = new List<TMapping>();
                operationDictionary.Add((TSource) (object) mapping.MappingSource, key);
            }
            // The list is not checked, so registering the same mapping twice adds it twice.
            key.Add(mapping);
        }
    }
}
