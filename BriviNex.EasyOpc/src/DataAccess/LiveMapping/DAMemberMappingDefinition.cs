using System;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.EasyOpc.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// Member mapping definition.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The class does not override the <c>Equals</c> and <c>GetHashCode</c> methods at this time.
    /// As they are specified by the <see cref="AbstractMemberMappingDefinition"/> base class,
    /// the decision not to override them is binding for all derived classes.
    /// </para>
    /// </remarks>

    [ComVisible(false)]
    public sealed class DAMemberMappingDefinition : CommonMemberMappingDefinition
    {
        /// <summary>
        /// Optional <b>DAFolder</b> attribute modifier, specifying that the member will be mapped to a folder.
        /// </summary>
        [CanBeNull]
        public DAFolderAttribute FolderAttribute { get; set; }

        /// <summary>
        /// Optional <b>DAMember</b> attribute modifier.
        /// </summary>
        [CanBeNull]
        public DAMemberAttribute MemberAttribute { get; set; }

        /// <summary>
        /// Optional <b>DANode</b> attribute modifier.
        /// </summary>
        [CanBeNull]
        public DANodeAttribute NodeAttribute { get; set; }

        /// <summary>
        /// Optional <b>DAItem</b> attribute modifier.
        /// </summary>
        [CanBeNull]
        public DAItemAttribute ItemAttribute { get; set; }

        /// <summary>
        /// Optional <b>DAProperty</b> attribute modifier.
        /// </summary>
        [CanBeNull]
        public DAPropertyAttribute PropertyAttribute { get; set; }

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
        /// Constructor.
        /// </summary>
        public DAMemberMappingDefinition([NotNull] string name)
            : base(name)
        {
            // The base constructor runs before this check, so a null name reaches the base first;
            // this check still guarantees the documented contract for this class.
            if (name == null)
                throw new ArgumentNullException(nameof(name));
            // Marks the end of the legacy if-throw preconditions so Code Contracts treats them as
            // the contract of this constructor.
            Contract.EndContractBlock();
        }

        /// <summary>
        /// Loads mapping definition information from the provided <b>MemberInfo</b> object, if possible.
        /// </summary>
        /// <param name="memberInfo">
        /// <b>MemberInfo</b> to load mapping definition information from.
        /// </param>
        /// <param name="mappingProvider">
        /// Mapping provider instance, passed in for reference only.
        /// The method itself should not call any methods on the instance.
        /// </param>
        public override void LoadFromMemberInfo(
            [NotNull] MemberInfo memberInfo,
            [NotNull] AbstractMappingProvider mappingProvider)
        {
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            if (mappingProvider == null)
                throw new ArgumentNullException(nameof(mappingProvider));
            Contract.EndContractBlock();

            // The base loads the common member information first; the DA-specific attributes below
            // are then read on top of it and do not depend on its result.
            base.LoadFromMemberInfo(memberInfo, mappingProvider);

            // Each attribute is looked up with inherit set to true, so an attribute declared on an
            // overridden member in a base class also applies. An absent attribute leaves the
            // property null.
            this.FolderAttribute = memberInfo.GetCustomAttribute<DAFolderAttribute>(true);
            this.ItemAttribute = memberInfo.GetCustomAttribute<DAItemAttribute>(true);
            this.MemberAttribute = memberInfo.GetCustomAttribute<DAMemberAttribute>(true);
            this.NodeAttribute = memberInfo.GetCustomAttribute<DANodeAttribute>(true);
            this.PropertyAttribute = memberInfo.GetCustomAttribute<DAPropertyAttribute>(true);
            this.ReadAttribute = memberInfo.GetCustomAttribute<DAReadAttribute>(true);
            this.SubscriptionAttribute = memberInfo.GetCustomAttribute<DASubscriptionAttribute>(true);
        }

        /// <summary>
        /// Determines whether the mapping definition should load information from the provided property info.
        /// </summary>
        /// <param name="memberInfo">Property info to examine.</param>
        /// <returns>
        /// <b>true</b> if the mapping definition should load information from the provided property info.
        /// </returns>
        public override bool ShouldLoadFromMemberInfo([NotNull] MemberInfo memberInfo)
        {
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            Contract.EndContractBlock();

            // Any one DA attribute is enough to load the member; only when none is present does
            // the base decide, so a member with only common attributes still loads.
            if (memberInfo.HasCustomAttribute(typeof(DAFolderAttribute), true) ||
                memberInfo.HasCustomAttribute(typeof(DAMemberAttribute), true) ||
                memberInfo.HasCustomAttribute(typeof(DANodeAttribute), true) ||
                memberInfo.HasCustomAttribute(typeof(DAItemAttribute), true) ||
                memberInfo.HasCustomAttribute(typeof(DAPropertyAttribute), true) ||
                memberInfo.HasCustomAttribute(typeof(DAReadAttribute), true) ||
                memberInfo.HasCustomAttribute(typeof(DASubscriptionAttribute), true)
                )
                return true;

            return base.ShouldLoadFromMemberInfo(memberInfo);
        }
    }
}
