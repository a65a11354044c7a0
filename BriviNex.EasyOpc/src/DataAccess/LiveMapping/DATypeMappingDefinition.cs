using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Type mapping definition.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The class does not override the <c>Equals</c> and <c>GetHashCode</c> methods at this time.
    /// As they are specified by the <see cref="AbstractTypeMappingDefinition"/> base class,
    /// the decision not to override them is binding for all derived classes.
    /// </para>
    /// </remarks>

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public sealed class DATypeMappingDefinition : AbstractTypeMappingDefinition
    {
        /// <summary>
        /// Optional <b>DAItemIdTemplate</b> attribute modifier.
        /// </summary>
        [CanBeNull]
        public DAItemIdTemplateAttribute ItemIdTemplateAttribute { get; set; }

        /// <summary>
        /// Optional <b>DARead</b> attribute modifier.
        /// </summary>
        [CanBeNull]
        public DAReadAttribute ReadAttribute { get; set; }

        /// <summary>
        /// Optional <b>DASubscription</b> attribute modifier.
        /// </summary>
        [CanBeNull]
        public DASubscriptionAttribute SubscriptionAttribute { get; set; }

        /// <summary>
        /// Loads mapping definition information from the provided <see cref="Type"/> object, if possible.
        /// </summary>
        /// <param name="type">
        /// <see cref="Type"/> object to load mapping definition information from.
        /// </param>
        /// <param name="mappingProvider">
        /// Mapping provider instance, passed in for reference only.
        /// The method itself should not call any methods on the instance.
        /// </param>
        public override void LoadFromType(
            [NotNull] Type type,
            [NotNull] AbstractMappingProvider mappingProvider)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            if (mappingProvider == null)
                throw new ArgumentNullException(nameof(mappingProvider));
            Contract.EndContractBlock();

            // The base loads the common type information first; the three DA attributes are then
            // read with inheritance, and each stays null when the type lacks it.
            base.LoadFromType(type, mappingProvider);

            this.ItemIdTemplateAttribute = type.GetCustomAttribute<DAItemIdTemplateAttribute>(true);
            this.ReadAttribute = type.GetCustomAttribute<DAReadAttribute>(true);
            this.SubscriptionAttribute = type.GetCustomAttribute<DASubscriptionAttribute>(true);
        }

        /// <summary>
        /// Determines whether the mapping definition should load information from the provided type info.
        /// </summary>
        /// <param name="type">Type info to examine.</param>
        /// <returns>
        /// <b>true</b> if the mapping definition should load information from the provided type info.
        /// </returns>
        public override bool ShouldLoadFromType([NotNull] Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            Contract.EndContractBlock();

            // The base test is checked first, so a type the base accepts loads even without a
            // DAType attribute.
            if (base.ShouldLoadFromType(type))
                return true;

            // Is <b>DAType</b> attribute present?
            if (type.HasCustomAttribute(typeof(DATypeAttribute), true))
                return true;
            
            // Neither the base nor DAType accepted the type, so no mapping information is loaded
            // from it.
            return false;
        }

        /// <summary>
        /// Creates a new instance of member mapping definition.
        /// </summary>
        /// <param name="name">Name of the member to be mapped to.</param>
        /// <returns>Member mapping definition created.</returns>
        [NotNull]
        protected override AbstractMemberMappingDefinition NewMemberMappingDefinition([NotNull] string name)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));
            Contract.EndContractBlock();

            // Member definitions created for a DA type are always DA member definitions, so the
            // member loader reads the DA attributes.
            AbstractMemberMappingDefinition result = new DAMemberMappingDefinition(name);
            return result;
        }
    }
}
