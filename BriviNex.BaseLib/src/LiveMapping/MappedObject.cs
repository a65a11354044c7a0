namespace BriviNex.BaseLib.LiveMapping
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Testing;

    #endregion

    /// <summary>
    /// Convenience properties that can be inherited by a target object.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class provides properties which can be inherited by other objects.
    /// They relate to deeper functionality handled by a <see cref="LiveMapping.AbstractMapper"/>.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class MappedObject
    {
        // --------------------------------------------------------------

        #region Public properties

        /// <summary>
        /// An enumeration of mappings defined directly on the target object.
        /// </summary>
        /// <value>
        /// The mappings.
        /// </value>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("An enumeration of mappings defined directly on the target object.")]
        [DefaultValue(null)]
        [CanBeNull]
        [MetaMember("Mappings")]
        public IEnumerable<AbstractMapping> Mappings { get; set; }

        /// <summary>
        /// A reference to the parent target object; <c>null</c> if none.
        /// </summary>
        /// <value>
        /// The parent object.
        /// </value>
        [Description("A reference to the parent target object; null if none.")]
        [DefaultValue(null)]
        [CanBeNull]
        [MetaMember("Parent")]
        public object Parent { get; set; }

        #endregion
    }
}
