using System;
using JetBrains.Annotations;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Supports manipulation of the <see cref="T:BriviNex.BaseLib.Network.HostElement"/> class
    /// from native COM environments.
    /// </summary>
    [System.ComponentModel.Description("Contains information gathered about a host (computer).")]
    [ComVisible(true)]
    [Guid("AA9578B4-91AA-4486-8DF2-66A87FFF31AD")]
    [InterfaceKind(ComInterfaceKind.DualWithDefaultMemberAttributeOnClass)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    // ReSharper disable once InconsistentNaming
    public interface _HostElement
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the <see cref="T:System.Type"/> of the current instance.
        /// </summary>
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// Maps to the <see cref="M:BriviNex.BaseLib.Network.HostElement.DisplayString" /> property.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Maps to the <see cref="P:BriviNex.BaseLib.Network.HostElement.HostName" /> property.
        /// </summary>
        [NotNull]
        string HostName { [Description("The name of the host.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Maps to the <see cref="P:BriviNex.BaseLib.Network.HostElement.IsLocalHost" /> property.
        /// </summary>
        bool IsLocal { [Description("Determines whether the host name is a local host.")] get; }
    }
}
