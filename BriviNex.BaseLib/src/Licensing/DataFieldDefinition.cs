/*
 * Describes one data field by a non-empty name, a numeric type code, a size and a kind string. The
 * constructor keeps a nonzero size as given; otherwise it picks a default size for four known type
 * codes and leaves Size at zero for any other code. SetSizeWithBug replaces the size later,
 * doubling it for type codes 1 and 7, so Type must be set before it is called. Clone rebuilds the
 * object through the constructor, so it applies the same size defaulting.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing
{
    //===========================================================================
    /// <summary>
    /// Data field definition.
    /// </summary>
    [ComVisible(false)]
    public class DataFieldDefinition : System.ICloneable
    {
        //===========================================================================
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public DataFieldDefinition([NotNull] string name, uint type, uint size, [NotNull] string kind)
        {
            // The name must be non-empty, while kind only has to be non-null; an empty kind is
            // accepted.
            Contract.Requires<System.ArgumentException>(!string.IsNullOrEmpty(name), "Name must be neither null nor empty.");
            Contract.Requires<System.ArgumentNullException>(kind != null, "kind");

            Name = name;
            Type = type;
            Kind = kind;
            // A size of zero means no size was supplied, so one is derived from the type code
            // instead.
            if (size != 0)
                Size = size;
            else
            {
                // Size not set in the file
                switch (type)
                {
                    // For example, type 11 with size 0 yields Size 8. A type code not listed here
                    // leaves Size at its default of zero.
                    case 4:
                        Size = 4;
                        break;
                    case 11:
                        Size = 8;
                        break;
                    case 1:
                        Size = 2;
                        break;
                    case 7:
                        Size = 4;
                        break;
                }
            }
        }

        /// <summary>
        /// Backing field for Name, so the setter can enforce the non-empty rule on every later
        /// assignment.
        /// </summary>
        private string _name;

        //===========================================================================
        /// <summary>
        /// Data field name.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        public string Name
        {
            get { return _name; }
            set
            {
                // Later assignments keep the same rule the constructor checks: null and empty
                // names are both rejected.
                Contract.Requires(!string.IsNullOrEmpty(value));
                _name = value;
            }
        }

        //===========================================================================
        /// <summary>
        /// Data field type.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public uint Type { get; set; }

        //===========================================================================
        /// <summary>
        /// Data field size.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public uint Size { get; set; }

        /// <summary>
        /// Backing field for Kind, so the setter can reject null.
        /// </summary>
        private string _kind;

        //===========================================================================
        /// <summary>
        /// Data field kind.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        public string Kind
        {
            get { return _kind; }
            set
            {
                // Unlike Name, an empty Kind is allowed; only null is refused.
                Contract.Requires(value != null);
                _kind = value;
            }
        }

        //===========================================================================
        /// <summary>
        /// Sets a size, provided that it has been read from a file that contains the 2x size bug for Strings.
        /// </summary>
        /// <remarks>
        /// If type is a string type, multiplies the parameter value by 2 before setting <see cref="Size"/>.
        /// </remarks>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public void SetSizeWithBug(uint sizeWithBug)
        {
            // Type must already be nonzero because the doubling decision below depends on it.
            Contract.Requires<System.ArgumentException>(sizeWithBug != 0, "sizeWithBug must be non-zero.");
            Contract.Requires<System.InvalidOperationException>(Type != 0);

            // For example, Type 7 with sizeWithBug 10 gives Size 20, while Type 4 with 10 gives
            // Size 10.
            Size = (Type == 1 || Type == 7)
                ? sizeWithBug * 2
                : sizeWithBug;
        }

        //===========================================================================
        /// <summary>
        /// Creates a copy of the object.
        /// </summary>
        [NotNull]
        public virtual object Clone()
        {
            // Passing Size back through the constructor keeps any nonzero size. A zero Size is
            // replaced by the default for its type code, so in that case the copy can differ from
            // the original.
            return new DataFieldDefinition(Name, Type, Size, Kind);
        }
    }
}
