/*
 * Builds full assembly display names as compile-time constants by joining a simple name,
 * AssemblyProperties.AssemblyVersion, a neutral culture and the BriviNex2004 public key token.
 * Because they are constants, they can be used in attribute arguments: the Tester, Instances and
 * Editor attributes elsewhere append them to type names that are resolved as strings when the type
 * is loaded. Two static classes share the name AssemblyNames, one in BriviNex.BaseLib and one in
 * BriviNex.EasyOpc. Code in the EasyOpc namespace therefore reaches the BaseLib names by full
 * qualification, as in BriviNex.BaseLib.AssemblyNames.UnitTestLib. The BaseLib names also take
 * their version from this assembly's AssemblyProperties, so they always state the same version as
 * EasyOpc.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

using BaseLib_ = BriviNex.BaseLib;
using EasyOpc_ = BriviNex.EasyOpc;
using PublicKeyTokens_ = BriviNex.BaseLib.PublicKeyTokens;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Assembly full names.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5302:NamespaceDocClassForNonPublic")]
    internal static class AssemblyNames
    {
        #region Public Constants

        [NotNull] [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")] public const string
            BaseLib = "BriviNex.BaseLib, Version=" + AssemblyProperties.AssemblyVersion +
                      ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens_.BriviNex2004;

        /// <summary>
        /// ServerFamilies' Editor attribute appends this name to the FlagsEnumEditor type name, so
        /// the editor is resolved from this assembly.
        /// </summary>
        [NotNull] [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")] public const string
            BaseLibDesign = "BriviNex.BaseLibDesign, Version=" + AssemblyProperties.AssemblyVersion +
                            ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens_.BriviNex2004;

        /// <summary>
        /// Same pattern for the extensions library; a wrong simple name here only shows up when a
        /// type string built from it fails to resolve.
        /// </summary>
        [NotNull] [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")] public const string
            BaseLibExtensions = "BriviNex.BaseLibExtensions, Version=" + AssemblyProperties.AssemblyVersion +
                                ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens_.BriviNex2004;

        /// <summary>
        /// Factory library name in the same version-and-token form as the others.
        /// </summary>
        [NotNull] [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")] public const string
            BaseLibFactory = "BriviNex.BaseLibFactory, Version=" + AssemblyProperties.AssemblyVersion +
                             ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens_.BriviNex2004;

        /// <summary>
        /// Forms library name; it follows the same version and token as every other entry.
        /// </summary>
        [NotNull] [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")] public const string
            BaseLibForms = "BriviNex.BaseLibForms, Version=" + AssemblyProperties.AssemblyVersion +
                           ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens_.BriviNex2004;

        /// <summary>
        /// Toolbox library name, built in the same way.
        /// </summary>
        [NotNull] [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")] public const string
            BaseLibToolbox = "BriviNex.BaseLibToolbox, Version=" + AssemblyProperties.AssemblyVersion +
                             ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens_.BriviNex2004;

        /// <summary>
        /// The Tester attributes on ServerElementCollection and OpcException append this name to
        /// tester type names such as DefaultCtorTester.
        /// </summary>
        [NotNull] [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")] public const string
            UnitTestLib = "BriviNex.UnitTestLib, Version=" + AssemblyProperties.AssemblyVersion +
                          ", Culture=neutral, PublicKeyToken=" + PublicKeyTokens_.BriviNex2004;

        #endregion
    }
}


namespace BriviNex.EasyOpc
{
    /// <summary>
    /// Assembly full names.
    /// </summary>
    [SuppressMessage("BriviNex.Documentation", "CX5301:NamespaceDocClassForPublic")]
    internal static class AssemblyNames
    {
        #region Public Constants

        /// <summary>
        /// All EasyOpc names share AssemblyProperties.AssemblyVersion and the BriviNex2004 token,
        /// so all these assemblies must ship together at one version with one key.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string
            EasyOpcClassic = "BriviNex.EasyOpcClassic, Version=" + AssemblyProperties.AssemblyVersion +
                             ", Culture=neutral, PublicKeyToken=" + BaseLib_.PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Design-time counterpart of EasyOpcClassic, with the same version and token.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string
            EasyOpcClassicDesign = "BriviNex.EasyOpcClassicDesign, Version=" + AssemblyProperties.AssemblyVersion +
                                   ", Culture=neutral, PublicKeyToken=" + BaseLib_.PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Extensions counterpart, built in the same way.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string
            EasyOpcClassicExtensions = "BriviNex.EasyOpcClassicExtensions, Version=" + AssemblyProperties.AssemblyVersion +
                                       ", Culture=neutral, PublicKeyToken=" + BaseLib_.PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// OpcException's Instances attribute appends this name to OpcExceptionInstances, so that
        /// type is resolved from this assembly.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string
            EasyOpcClassicFactory = "BriviNex.EasyOpcClassicFactory, Version=" + AssemblyProperties.AssemblyVersion +
                                    ", Culture=neutral, PublicKeyToken=" + BaseLib_.PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Forms counterpart, with the same version and token.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string
            EasyOpcClassicForms = "BriviNex.EasyOpcClassicForms, Version=" + AssemblyProperties.AssemblyVersion +
                                  ", Culture=neutral, PublicKeyToken=" + BaseLib_.PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Internal counterpart, built in the same way.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string
            EasyOpcClassicInternal = "BriviNex.EasyOpcClassicInternal, Version=" + AssemblyProperties.AssemblyVersion +
                                     ", Culture=neutral, PublicKeyToken=" + BaseLib_.PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Unlike the other entries, the simple name starts with "App_Web_" and ends with ".amd64",
        /// with a dot where the identifier has an underscore; resolution uses the string, not the
        /// constant's identifier.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string
            EasyOpcClassicRaw_amd64 = "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=" +
                                      AssemblyProperties.AssemblyVersion +
                                      ", Culture=neutral, PublicKeyToken=" +
                                      BaseLib_.PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// The x86 counterpart of the entry above, with the same "App_Web_" prefix and a dotted
        /// platform suffix.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string
            EasyOpcClassicRaw_x86 = "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=" +
                                    AssemblyProperties.AssemblyVersion +
                                    ", Culture=neutral, PublicKeyToken=" + BaseLib_.PublicKeyTokens.BriviNex2004;

        /// <summary>
        /// Toolbox counterpart, closing the set with the same version and token.
        /// </summary>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public const string
            EasyOpcClassicToolbox = "BriviNex.EasyOpcClassicToolbox, Version=" + AssemblyProperties.AssemblyVersion +
                                    ", Culture=neutral, PublicKeyToken=" + BaseLib_.PublicKeyTokens.BriviNex2004;

        #endregion
    }
}
