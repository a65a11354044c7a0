/*
 * Parameters keeps, for each runtime type, one cached INamedValues object that links standard
 * names to value combinations. Reading StandardName looks up the object's current values in that
 * cache, and setting it finds the matching combination and copies it into the object. The cache is
 * static and shared by all threads, so every access goes through GetNamedValues under a single
 * lock. EmptyParameters is a sealed subclass with one shared instance.
 */
#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
#pragma warning disable 618
// ReSharper disable CompiledAssertCondition
    [Serializable]
    [CLSCompliant(true)]
    [Guid("960F47F1-015D-46A1-A692-A532523B926E")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=" + ThisAssembly.AssemblyVersion + ", Culture=neutral, PublicKeyToken=" + ThisAssembly.PublicKeyToken)]
    [Description("Base class for parameter objects, providing functionality such as standard names.")]
    [Designable]
    public class Parameters : _Parameters, IStandardNamed
    {
        // Keyed by the runtime type, so each derived parameters class gets its own named values.
        // Entries are never removed, so each type is built at most once per process.
        [NotNull]
        // 'Hashtable' would be an appropriate type for this dictionary, but it's not thread-safe; see
        // https://msdn.microsoft.com/en-us/library/system.collections.hashtable.aspx
        // Therefore, a generic dictionary wrapped with a lock is used instead.
        private static readonly Dictionary<Type, INamedValues> NamedValuesDictionary = new Dictionary<Type, INamedValues>();

        // Used only as the lock target in GetNamedValues, which guards every read and write of
        // NamedValuesDictionary.
        [NotNull]
        private static readonly object Serialize = new object();

        /// <summary>
        /// Default standard name.
        /// </summary>
        public const string DefaultStandardName = "Default";

        [NotNull]
        private static INamedValues GetNamedValues([NotNull] Type providingType)
        {
            INamedValues namedValues;
            lock (Serialize)
            {
                // Lookup and insert happen under the same lock, so two threads cannot both build
                // and add an entry for one type, and AddNew never meets a duplicate key here.
                if (!NamedValuesDictionary.TryGetValue(providingType, out namedValues))
                {
                    namedValues = new PropertyNamedValues(providingType);
                    NamedValuesDictionary.AddNew(providingType, namedValues);
                }
                return namedValues;
            }
        }

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name.
        /// Empty otherwise.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [IgnoreDataMember]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        [Category("Misc")]
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [XmlIgnore]
        [PropertyBehavior(false)]
        public string StandardName
        {
            get
            {
                string standardName;
                // The search runs on every get. When no standard combination matches the current
                // values, the result is the empty string rather than null.
                return FindStandardName(this, out standardName) ? standardName : String.Empty;
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));

                var oldStandardName = StandardName;
                // Assigning the name the object already has does nothing, so no copy or lookup
                // failure happens. For example, if the object has no standard name, assigning ""
                // returns here.
                if (value == oldStandardName)
                    return;
                Parameters parameters;
                // An unknown name throws before CopyFrom runs, so the object keeps its previous
                // values.
                if (!FindStandardParameters(value, out parameters))
                    throw new ArgumentException(
                        string.Format(CultureInfo.CurrentCulture,
                            "The string \"{0}\" is not a name of any standard parameter combination.", value), nameof(value));
                // The copy goes through the virtual CopyFrom, so a derived class that overrides it
                // controls how a standard combination is applied.
                CopyFrom(parameters);
            }
        }

        string _Parameters.DisplayString => ToString();

        string _Parameters.StandardName
        {
            get { return StandardName; }
            // COM callers may pass null, and it becomes "". When the object has no standard name,
            // that matches the getter's result and the set does nothing.
            set { StandardName = value ?? ""; }
        }

        Type _Parameters.GetType() => GetType();

        /// <summary>
        /// Copies parameters from another <see cref="Parameters"/> object.
        /// </summary>
        /// <param name="parameters">Another parameterters object.</param>
        protected virtual void CopyFrom([NotNull] Parameters parameters)
        {
            Contract.Requires<ArgumentNullException>(parameters != null, nameof(parameters));

            // The runtime check above rejects a null source before the reflective assignment runs.
            Reflected.Assign(this, parameters);
        }

        /// <summary>
        /// Gets the name of a standard parameter combination (if any) that corresponds to default values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [NotNull]
        protected virtual string GetDefaultStandardName()
        {
            return DefaultStandardName;
        }

        /// <summary>
        /// Resets parameters to their default values.
        /// </summary>
        protected void ResetStandardName()
        {
            // This goes through the StandardName setter. It throws ArgumentException if this type
            // has no combination named by GetDefaultStandardName, unless the object already has
            // that name.
            StandardName = GetDefaultStandardName();
        }

        /// <summary>
        /// Determines if the property should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized, false otherwise.</returns>
        [UsedImplicitly]
        protected bool ShouldSerializeStandardName()
        {
            // Serialization is skipped only when the current values match the default name. When
            // nothing matches, the getter's "" differs from "Default", so the empty name is
            // serialized.
            return StandardName != GetDefaultStandardName();
        }

        // Every shown caller passes this, so the search is for the object's own current values.
        private bool FindStandardName([NotNull] Parameters standardParameters, [CanBeNull] out string standardName)
        {
            // The lookup uses GetType() rather than the static type, so a derived class is checked
            // against its own standard combinations.
            var namedValues = GetNamedValues(GetType());
            return namedValues.FindName(standardParameters, out standardName);
        }

        private bool FindStandardParameters([NotNull] string standardName, [CanBeNull] out Parameters standardParameters)
        {
            // Uses the same per-type cache as FindStandardName, so reading and setting a name both
            // work from one set of combinations.
            var namedValues = GetNamedValues(GetType());

            return namedValues.FindValue(standardName, out standardParameters);
        }
    }

    /// <summary>
    /// Base class for parameter objects, providing functionality such as standard names for empty parameters.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface", Justification = "By design.")]
    public sealed class EmptyParameters : Parameters
    {
        /// <summary>
        /// The private constructor means Instance is the only EmptyParameters object that can
        /// exist.
        /// </summary>
        private EmptyParameters()
        {
        }

        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        public static readonly EmptyParameters Instance = new EmptyParameters();
    }
#pragma warning restore 618
}
