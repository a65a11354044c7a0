/*
 * Wraps a single host name as a serializable, COM-visible value object with value equality on that
 * name. Instances come from the constructors, from the Local property, or from
 * FromComputerElement, which turns a computer description into a host name. Whether the host is
 * local is not stored; IsLocal recomputes it from the name through HostNameUtilities on each read.
 * Equality, hashing and ToString depend only on HostName, and the explicit _HostElement members
 * forward to the public ones.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Network
{
    /// <summary>
    /// Contains information gathered about a host (computer).
    /// </summary>
    [Designable]
    [Serializable]
    [Instances(typeof(HostElement))]
    [Instances("BriviNex.BaseLibFactory.Network.HostElementInstances, BriviNex.BaseLibFactory")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
    [Guid("04DAAC3C-A133-4568-9E0C-6C1462EB819E")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_HostElement))]
    [ComVisible(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains information gathered about a host (computer).")]
    [CLSCompliant(true)]
    public class HostElement : _HostElement
    {
        public const string DefaultHostName = "";

        /// <summary>
        /// Every write goes through the HostName setter, which runs a non-null contract on the
        /// value.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _hostName;

        /// <summary>
        /// Creates and initializes a host element.
        /// </summary>
        /// <remarks>
        /// This constructor is provided mainly for the benefit of
        /// <see cref="System.Xml.Serialization.XmlSerializer"/>.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public HostElement()
            : this(DefaultHostName)
        {
        }

        /// <summary>
        /// Creates and initializes a host element.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public HostElement([NotNull] string hostName)
        {
            TraceContracts.NotNull(hostName, "hostName");

            // Assigns through the property, so the setter's null contract also covers
            // construction.
            HostName = hostName;
        }

        [NotNull]
        public static HostElement Local
        {
            get
            {
                // A new instance is created on every read, so two reads are equal by Equals and ==
                // but are never the same reference.
                var result = new HostElement(HostNameUtilities.LocalhostName);
                return result;
            }
        }

        public static bool operator ==([CanBeNull] HostElement left, [CanBeNull] HostElement right)
        {
            // The static object.Equals returns true for two nulls and false for one null before it
            // calls the virtual Equals(object), so these operators never dereference a null
            // operand.
            var result = Equals(left, right);
            return result;
        }

        public static bool operator !=([CanBeNull] HostElement left, [CanBeNull] HostElement right)
        {
            var result = !Equals(left, right);
            return result;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static HostElement FromComputerElement([CanBeNull] ComputerElement computerElement)
        {
            // A null computer element yields an element with the default host name rather than
            // null.
            if (computerElement == null)
            {
                return new HostElement();
            }
            if (computerElement.IsLocal)
            {
                return Local;
            }
            // Non-local machine names are lower-cased with the invariant culture, so "SERVER1"
            // becomes "server1"; because Equals compares names exactly, elements built from
            // differently cased machine names still compare equal.
            return new HostElement(computerElement.MachineName.ToLowerInvariant());
        }

        [NotNull]
        [DefaultValue(DefaultHostName)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
        [PropertyBehavior(true)]
        [Description("The name of the host.")]
        [SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
        [SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
        public string HostName
        {
            get { return _hostName; }
            set
            {
                TraceContracts.NotNull(value, "value");
                _hostName = value;
            }
        }

        [Category("Classification")]
        [DefaultValue(false)]
        [Description("Determines whether the host name is a local host.")]
        public bool IsLocal
        {
            get
            {
                var result = HostNameUtilities.IsLocal(HostName);
                return result;
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Requires an exact type match, so an instance of a derived class never equals a
            // HostElement with the same name.
            if (obj.GetType() != GetType())
                return false;
            return Equals((HostElement) obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same string that Equals compares, so equal elements have equal hashes.
            // Because HostName is settable, changing it while the element is a dictionary key or a
            // set member changes its hash.
            return HostName.GetHashCode();
        }

        [NotNull]
        public override string ToString()
        {
            return HostName;
        }

        string _HostElement.DisplayString
        {
            get { return ToString(); }
        }

        string _HostElement.HostName
        {
            get { return HostName; }
            set { }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] HostElement other)
        {
            TraceContracts.NotNull(other, "other");

            if (ReferenceEquals(this, other))
                return true;
            // An ordinal, case-sensitive string comparison: "localhost" and "LOCALHOST" are
            // unequal even though both report IsLocal.
            return Equals(other.HostName, HostName);
        }

        // _HostElement interface

        Type _HostElement.GetType()
        {
            // Returns the runtime type and exposes it through the _HostElement interface.
            var result = GetType();
            return result;
        }
    }
}
