using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    #region Class EasyDAClientUpdateRates

    /// <summary>
    /// Contains "hints" for OPC update rates used when other explicit information is missing.
    /// </summary>
    [Serializable]
    [Designable]
    [Instances(typeof(EasyDAClientUpdateRates))]
    [Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientUpdateRatesInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyDAClientUpdateRates))]
    [Guid("AC0F1DB9-D131-4642-8BCC-A517AC81149E")]
    [CLSCompliant(true)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains \"hints\" for OPC update rates used when other explicit information is missing.")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class EasyDAClientUpdateRates :
        Parameters, _EasyDAClientUpdateRates, INotifyPropertyChanged
    {
        // Initial values go straight into the fields; the setter checks apply only to later
        // assignments.
        private int _readAutomatic = DefaultReadAutomatic;
        private int _writeAutomatic = DefaultWriteAutomatic;

        /// <exclude />
        public const int DefaultReadAutomatic = 10000;
        /// <exclude />
        public const int DefaultWriteAutomatic = -1;

        #region Constructors

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCritical]
        public EasyDAClientUpdateRates()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="updateRates">
        /// Instance to create a copy of.
        /// </param>
        /// <remarks>
        /// This constructor creates a copy of an existing instance.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public EasyDAClientUpdateRates([NotNull] EasyDAClientUpdateRates updateRates)
        {
            // A null source is rejected before any of its members are read.
            Requires.NotNull(updateRates, nameof(updateRates));

            _readAutomatic = DefaultReadAutomatic;
            _writeAutomatic = DefaultWriteAutomatic;

            // Values are written to the fields directly, so the setter checks are not repeated and
            // no PropertyChanged is raised while constructing.
            _readAutomatic = updateRates.ReadAutomatic;
            _writeAutomatic = updateRates.WriteAutomatic;
        }
        #endregion

        /// <summary>
        /// A predefined instance of the <see cref="EasyDAClientUpdateRates"/> class initialized to default values.
        /// </summary>
        /// <remarks>
        /// This static property returns a new instance of the <see cref="EasyDAClientUpdateRates"/> class on each access.
        /// </remarks>
        [NotNull]
        public static EasyDAClientUpdateRates Default { get { return new EasyDAClientUpdateRates(); } }

        /// <summary>
        /// Determines whether two specified instances of the <see cref="EasyDAClientUpdateRates"/> class are equal.
        /// </summary>
        /// <param name="clientUpdateRates1">The first value to compare.</param>
        /// <param name="clientUpdateRates2">The second value to compare.</param>
        /// <returns>
        /// true if <paramref name="clientUpdateRates1"/> and <paramref name="clientUpdateRates2"/> are equal; otherwise, false.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1, [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
        {
            // The same reference, including both being null, counts as equal. This also keeps
            // Equals from being called on a null left operand.
            if (ReferenceEquals(clientUpdateRates1, clientUpdateRates2))
                return true;
            // If exactly one side is null, they are unequal. Past this point both operands are
            // non-null.
            if (ReferenceEquals(clientUpdateRates1, null) || ReferenceEquals(clientUpdateRates2, null))
                return false;
            return clientUpdateRates1.Equals(clientUpdateRates2);
        }

        /// <summary>
        /// Determines whether two specified instances of the <see cref="EasyDAClientUpdateRates"/> class are not equal.
        /// </summary>
        /// <param name="clientUpdateRates1">The first value to compare.</param>
        /// <param name="clientUpdateRates2">The second value to compare.</param>
        /// <returns>
        /// true if <paramref name="clientUpdateRates1"/> and <paramref name="clientUpdateRates2"/> are not equal; otherwise, false.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyDAClientUpdateRates clientUpdateRates1, [CanBeNull] EasyDAClientUpdateRates clientUpdateRates2)
        {
            // Defined through == so the two operators always give opposite results.
            return !(clientUpdateRates1 == clientUpdateRates2);
        }

        /// <summary>
        /// After an item read call, the initial update rate of the item is set to this value (for new
        /// items), or the current update rate is lowered to this value (for existing items).
        /// In milliseconds.
        /// </summary>
        [Description("After an item read call, the initial update rate of the item is set to this value (for new items), or the current update rate is lowered to this value (for existing items). In milliseconds.")]
        [DefaultValue(DefaultReadAutomatic)]
        [PropertyBehavior(true)]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int ReadAutomatic
        {
            get { return _readAutomatic; }
            set
            {
                // An out-of-range value throws ArgumentOutOfRangeException and leaves the field
                // unchanged.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
                // Assigning the current value does nothing and raises no PropertyChanged. CopyTo
                // and bindings therefore notify only on real changes.
                if (value == _readAutomatic)
                    return;
                _readAutomatic = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// After an item write call, the initial update rate of the item is set to this value (for new
        /// items), or the current update rate is lowered to this value (for existing items).
        /// In milliseconds.
        /// </summary>
        [Description("After an item write call, the initial update rate of the item is set to this value (for new items), or the current update rate is lowered to this value (for existing items). In milliseconds.")]
        [DefaultValue(DefaultWriteAutomatic)]
        [PropertyBehavior(true)]
        [Editor("BriviNex.EasyOpc.Design.OpcNonZeroMillisecondsInt32Editor, BriviNex.EasyOpcClassicDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public int WriteAutomatic
        {
            get { return _writeAutomatic; }
            set
            {
                // Same rule as ReadAutomatic: the value must pass the check before the field
                // changes.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
                if (value == _writeAutomatic)
                    return;
                _writeAutomatic = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Copies all members of this instance to another instance.
        /// </summary>
        /// <param name="target">
        /// Instance to copy members to.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyDAClientUpdateRates target)
        {
            Requires.NotNull(target, nameof(target));

            // Copying goes through the target's setters. Each value is validated again, and the
            // target raises PropertyChanged only for values that differ, ReadAutomatic before
            // WriteAutomatic.
            target.ReadAutomatic = ReadAutomatic;
            target.WriteAutomatic = WriteAutomatic;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param><filterpriority>2</filterpriority>
        public override bool Equals([CanBeNull] object obj)
        {
            // Check for null and compare run-time types.
            if (obj == null || GetType() != obj.GetType())
                return false;

            // The cast cannot fail because the runtime types were just found identical. The exact
            // type test also keeps a derived instance from equalling a base one.
            var item = (EasyDAClientUpdateRates) obj;
            return item.ReadAutomatic == ReadAutomatic
                   && item.WriteAutomatic == WriteAutomatic;
        }

        /// <inheritdoc />
        /// <exclude/>
        public override int GetHashCode()
        {
            // An int hashes to its own value, so the defaults give 10000 ^ -1 = -10001. Equal
            // instances always hash alike because Equals compares the same two values.
            return ReadAutomatic.GetHashCode() ^ WriteAutomatic.GetHashCode();
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [Description("Occurs when a property value changes.")]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region _EasyDAClientUpdateRates Members

        string _EasyDAClientUpdateRates.DisplayString
        {
            // COM clients get the same text as ToString.
            get { return ToString(); }
        }

        string _EasyDAClientUpdateRates.StandardName
        {
            // Forwards to the _Parameters implementation so both interfaces read and write one
            // name.
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        // When the argument is omitted, the compiler fills in the name of the calling property.
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        protected virtual void OnPropertyChanged([CallerMemberName][CanBeNull] string propertyName = null)
        {
            // The delegate is copied to a local first. A handler removed on another thread between
            // the null test and the call then cannot cause a NullReferenceException.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        Type _EasyDAClientUpdateRates.GetType()
        {
            // Object.GetType is not reachable through the COM interface, so the runtime type is
            // exposed here.
            return GetType();
        }
        #endregion
    }

    #endregion
}
