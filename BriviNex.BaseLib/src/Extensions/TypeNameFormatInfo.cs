using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Specifies parameters for name formatting of types.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class TypeNameFormatInfo
    {
        /// <summary>
        /// The setter keeps this field non-null.
        /// </summary>
        private IEnumerable<string> m_importedNamespaces;

        /// <summary>
        /// Constructs a default <see cref="TypeNameFormatInfo"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public TypeNameFormatInfo()
        {
            // The defaults keep names unchanged until namespaces are added to ImportedNamespaces.
            this.TypeNameFormat = TypeNameFormat.QualifiedAsNeeded;
            this.ImportedNamespaces = Enumerable.Empty<string>();
        }

        public TypeNameFormat TypeNameFormat { get; set; }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<string> ImportedNamespaces
        {
            get { return m_importedNamespaces; }
            set
            {
                Contract.Requires(value != null);
                m_importedNamespaces = value;
            }
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Hashes the sequence reference, not its contents, so two equal lists give different
            // hashes.
            return this.ImportedNamespaces.GetHashCode() ^ this.TypeNameFormat.GetHashCode();
        }
    }
}
