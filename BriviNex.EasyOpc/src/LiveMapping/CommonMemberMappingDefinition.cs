using System;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.EasyOpc.LiveMapping
{
    /// <summary>
    /// Member mapping definition for members that can interact with OPC servers, targeting common attributes.
    /// </summary>
    [ComVisible(false)]
    public abstract class CommonMemberMappingDefinition : AbstractMemberMappingDefinition
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        protected CommonMemberMappingDefinition([NotNull] string name)
            : base(name)
        {
        }

        /// <summary>
        /// Optional <b>Server</b> attribute modifier, specifying the OPC server of the member.
        /// </summary>
        [CanBeNull]
        public ServerAttribute ServerAttribute { get; set; }

        /// <summary>
        /// Loads mapping definition information from the provided <b>MemberInfo</b> object.
        /// </summary>
        public override void LoadFromMemberInfo(
            [NotNull] MemberInfo memberInfo,
            [NotNull] AbstractMappingProvider mappingProvider)
        {
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            if (mappingProvider == null)
                throw new ArgumentNullException(nameof(mappingProvider));
            Contract.EndContractBlock();

            base.LoadFromMemberInfo(memberInfo, mappingProvider);

            this.ServerAttribute = memberInfo.GetCustomAttribute<ServerAttribute>(true);
        }

        /// <summary>
        /// Determines whether the mapping definition should load information from the provided member info.
        /// </summary>
        public override bool ShouldLoadFromMemberInfo([NotNull] MemberInfo memberInfo)
        {
            if (memberInfo == null)
                throw new ArgumentNullException(nameof(memberInfo));
            Contract.EndContractBlock();

            return memberInfo.HasCustomAttribute(typeof(ServerAttribute), true) ||
                   base.ShouldLoadFromMemberInfo(memberInfo);
        }
    }
}
