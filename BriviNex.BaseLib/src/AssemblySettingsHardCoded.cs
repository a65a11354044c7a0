using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib;

/// <summary>
/// Both maps are static fields with no initializer, so they stay null until something assigns them;
/// check for null before reading.
/// </summary>
internal class InternalTables
{
internal static Dictionary<string, int> FirstMap;
internal static Dictionary<string, int> SecondMap;
}
/// <summary>
/// AssemblyNames does not use these constants; its strings repeat the version as literals. Change
/// all of them together, or strong-name loads will ask for a version that does not exist.
/// </summary>
internal static class AssemblyProperties
{
    /// <summary>
    /// Being const, the value is copied into each assembly that reads it at compile time, so those
    /// assemblies must be rebuilt after a change.
    /// </summary>
    public const string AssemblyVersion = "5.35.442.1";
    public const string AssemblyFileVersion = "5.35.442.1";
}
namespace BriviNex.BaseLib
{
    /// <summary>
    /// Assembly names.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class AssemblyNames
    {
        /// <summary>
        /// Assembly name of the BaseLib library.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public const string BaseLib = "BriviNex.BaseLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly name of the design library.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public const string BaseLibDesign = "BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly name of BaseLibExtensions library.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public const string BaseLibExtensions = "BriviNex.BaseLibExtensions, Version=5.35.442.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly name of the BaseLibFactory library.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public const string BaseLibFactory = "BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly name of the BaseLibForms library.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public const string BaseLibForms = "BriviNex.BaseLibForms, Version=5.35.442.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly name of the BaseLibToolbox library.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public const string BaseLibToolbox = "BriviNex.BaseLibToolbox, Version=5.35.442.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Assembly name of the UnitTestLib library.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        public const string UnitTestLib = "BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=" + PublicKeyTokens.BriviNex2004;
    }
}
