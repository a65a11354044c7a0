using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Licensing
{
    /// <summary>
    /// Collection of <b>DataFieldDefinition</b> objects.
    /// </summary>
    sealed class DataFieldDefinitionCollection : KeyedCollection<string, DataFieldDefinition>
    {
        //===========================================================================
        /// <summary>
        /// Initializes a new instance of the <b>DataFieldDefinitionCollection</b> class that is empty.
        /// </summary>
        public DataFieldDefinitionCollection()
        {
        }

        //===========================================================================
        /// <summary>
        /// A collection of the keys of the dictionary implementing the collection.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [XmlIgnore]
        [CanBeNull]
        public ICollection<string> Keys
        {
            get
            {
                // KeyedCollection creates its lookup dictionary only when the first item is added.
                // Until then this property returns null, not an empty collection.
                return (Dictionary == null) ? null : Dictionary.Keys;
            }
        }

        //===========================================================================
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        protected override string GetKeyForItem([NotNull] DataFieldDefinition dataFieldDefinition)
        {
            // Items are keyed by Name, so adding a second item with the same name throws
            // ArgumentException. Changing Name after an item is added does not update its key.
            return dataFieldDefinition.Name;
        }
    }
}
