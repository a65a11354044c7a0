/*
 * An abstract mapping context that carries an optional server descriptor naming the OPC server,
 * either by URL string or by machine name plus server class. When member mapping definitions are
 * applied, the base context takes its part first, and then any server attribute on the definition
 * replaces the descriptor. Equality and hashing combine the base state with the descriptor, and
 * the == and != operators route through the virtual Equals override.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.LiveMapping;


namespace BriviNex.EasyOpc.LiveMapping
{
    /// <summary>
    /// Represents a mapping context for mapping to/from OPC Common.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class CommonMappingContext : AbstractMappingContext
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        protected CommonMappingContext()
            : this((ServerDescriptor)null)
        {
        }

        /// <summary>
        /// Constructor with a template.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected CommonMappingContext([NotNull] CommonMappingContext template)
            : base(template)
        {
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(template != null, "template");

            // Builds a new descriptor from the template's instead of assigning the same reference;
            // a null descriptor stays null.
            this.ServerDescriptor = template.ServerDescriptor == null ? null : new ServerDescriptor(template.ServerDescriptor);
        }

        /// <summary>
        /// Constructor with an explicit server descriptor.
        /// </summary>
        protected CommonMappingContext([CanBeNull] ServerDescriptor serverDescriptor)
        {
            // Null is allowed here, and the default constructor passes it.
            ServerDescriptor = serverDescriptor;
        }

        /// <summary>
        /// Determines whether two mapping contexts are equal.
        /// </summary>
        public static bool operator ==([CanBeNull] CommonMappingContext left, [CanBeNull] CommonMappingContext right)
        {
            // The static object.Equals handles null operands and then calls the virtual
            // Equals(object) on the left operand.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two mapping contexts are not equal.
        /// </summary>
        public static bool operator !=([CanBeNull] CommonMappingContext left, [CanBeNull] CommonMappingContext right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Server descriptor.
        /// </summary>
        [CanBeNull]
        public ServerDescriptor ServerDescriptor { get; set; }

        #region Applying Member Mapping Definition

        /// <summary>
        /// Applies the given member mapping definition to itself.
        /// By default it delegates to its ancestor, but can be overridden to modify the behavior.
        /// </summary>
        public override void ApplyMemberMappingDefinition([NotNull] AbstractMemberMappingDefinition memberMappingDefinition)
        {
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(memberMappingDefinition != null, "memberMappingDefinition");

            // Base state is applied before the server attribute, so the attribute has the final
            // say over ServerDescriptor.
            base.ApplyMemberMappingDefinition(memberMappingDefinition);
            // The cast throws InvalidCastException if a definition of another type reaches this
            // context.
            var definition = (CommonMemberMappingDefinition)memberMappingDefinition;
            var serverAttribute = definition.ServerAttribute;
            // Without a server attribute, the current descriptor is left unchanged.
            if (serverAttribute != null)
            {
                if (serverAttribute.UrlString != null)
                {
                    // A URL string excludes both machine name and server class; setting either
                    // alongside it is a mapping error.
                    if (serverAttribute.MachineName != null || serverAttribute.ServerClass != null)
                        throw new MappingException(Resource1.CommonMappingContext_ApplyMemberMappingDefinition_CannotCombineMachineNameOrServerClassWithUrlStringInServerAttribute);
                    ServerDescriptor = new ServerDescriptor(serverAttribute.UrlString);
                }
                else
                {
                    // A missing machine name becomes an empty string, while the server class stays
                    // mandatory.
                    var machineName = serverAttribute.MachineName ?? "";
                    var serverClass = serverAttribute.ServerClass;
                    if (serverClass == null)
                        throw new MappingException(Resource1.MappingContext_ApplyMemberMappingDefinition_ServerAttributeMissingServerClass);
                    // For example, a null machine name with a given server class yields a
                    // descriptor built from an empty machine name and that class.
                    ServerDescriptor = new ServerDescriptor(machineName, serverClass);
                }
            }
        }

        #endregion

        #region Object Override

        /// <summary>
        /// See <see cref="Object.Equals(object)"/>.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact same runtime type keeps equality symmetric between different
            // subclasses.
            if (obj.GetType() != GetType()) return false;
            return Equals((CommonMappingContext)obj);
        }

        /// <summary>
        /// See <see cref="Object.GetHashCode"/>.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // The base hash times 397 is XORed with the descriptor's hash, and a null
                // descriptor contributes 0; unchecked lets the multiplication wrap instead of
                // throwing.
                return (base.GetHashCode() * 397) ^ (ServerDescriptor != null ? ServerDescriptor.GetHashCode() : 0);
            }
        }

        #endregion

        /// <summary>
        /// See <see cref="object.Equals(object)"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] CommonMappingContext other)
        {
            System.Diagnostics.Contracts.Contract.Requires<System.ArgumentNullException>(other != null, "other");

            // object.Equals treats two null descriptors as equal and a single null as unequal.
            return base.Equals(other) &&
                   object.Equals(ServerDescriptor, other.ServerDescriptor);
        }
    } //CommonMappingContext

} //namespace
