using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

// ReSharper disable CheckNamespace
// ReSharper disable once InconsistentNaming
namespace BriviNex.BaseLib
{
    /// <summary>
    /// Base class for parameter objects, providing functionality such as standard names.
    /// </summary>
    /// <seealso cref="ParametersObject"/>
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [Description("Base class for parameter objects, providing functionality such as standard names.")]
    [Guid("6D244BF5-D5DF-409A-85A2-7BC8C14EF351")]
    [InterfaceKind(ComInterfaceKind.CollaborationObject)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface _Parameters
    {
        // We need to repeat all the [Description] attributes from the class definition to provide the descriptions to VBScript users

        /// <summary>
        /// Gets the <see cref="Type"/> of the current instance.
        /// </summary>
        /// <returns>
        /// The <see cref="Type"/> instance that represents the exact runtime type of the current instance.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType",
            Justification = "We need to define this method when Foo.GetType() is defined.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [CanBeNull] // only because if this is a "filter" object, the return value is meaningless
        [Description("Gets the Type of the current instance.")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull] // just to be same as "_DisplayString" property of the base class
        [DispId(0)]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] get; [param: CanBeNull] set; }
    }
}
