using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Specialized;
// ReSharper disable UnusedMemberInSuper.Global

namespace BriviNex.BaseLib.Parsing
{
    #region Interface _BrowsePathParser

    /// <summary>
    /// A parser for browse paths (the result is always an absolute path).
    /// </summary>
    [ComVisible(true)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [CLSCompliant(false), Guid("5887D9FC-816A-4DB5-BD30-807651217EBE"), InterfaceKind(ComInterfaceKind.PureClassicCom)]
    [Description("A parser for browse paths (the result is always an absolute path).")]
    // ReSharper disable once CheckNamespace
    public interface _BrowsePathParser
    {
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
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(PredefinedDispId.Value)]
        string DisplayString { [Description("The display string for the current object.")] get; }


        /// <summary>
        /// The base path for relative input paths.
        /// A <c>null</c> reference if none given.
        /// </summary>
        [CanBeNull]
        BrowsePath BasePath { [Description("The base path for relative input paths. A <c>null</c> reference if none given.")] get; set; }

        /// <summary>
        /// How many levels above the base path can be referenced.
        /// </summary>
        int MaximumParentDepth { [Description("How many levels above the base path can be referenced.")] get; set; }

        /// <summary>
        /// Determines whether a given browse path string determines an absolute browse path.
        /// </summary>
        [Description("Determines whether a given browse path string determines an absolute browse path.")]
        bool IsAbsolute([CanBeNull] string value);

        /// <summary>
        /// Parses a string containing an absolute browse path, and returns
        /// a corresponding browse path object.
        /// </summary>
        [NotNull]
        [Description("Parses a string containing an absolute browse path, and returns a corresponding browse path object.")]
        BrowsePath Parse([CanBeNull] string value);

        /// <summary>
        /// Parses a string containing a relative browse path, and returns
        /// a corresponding browse path element collection.
        /// </summary>
        [NotNull]
        [Description("Parses a string containing a relative browse path, and returns a corresponding browse path element collection.")]
        StringCollection ParseRelative([CanBeNull] string value);

        /// <summary>
        /// Attempts to parse a string containing an absolute browse path.
        /// </summary>
        [CanBeNull]
        [Description("Attempts to parse a string containing an absolute browse path.")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        StringParsingError TryParse([CanBeNull] string value, [CanBeNull] out object browsePath);

        /// <summary>
        /// Attempts to parse a string containing a relative browse path.
        /// </summary>
        [CanBeNull]
        [Description("Attempts to parse a string containing a relative browse path.")]
        StringParsingError TryParseRelative([CanBeNull] string value, [NotNull] object stringCollection);
    }

    #endregion
}
