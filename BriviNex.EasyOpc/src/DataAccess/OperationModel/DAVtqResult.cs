using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.DataAccess.OperationModel.Formatting;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    /// <summary>
    /// Holds result of an operation in form of a <see cref="DAVtq"/> (value, timestamp, and quality).
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
    [Description("Holds result of an operation in form of a <DAVtq> (value, timestamp, and quality).")]
    [ComVisible(true)]
    [MembersFrom(typeof(_OperationResult))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [ComDefaultInterface(typeof(_DAVtqResult))]
    [InstancesAttribute("BriviNex.EasyOpcClassicFactory.DataAccess.OperationModel.DAVtqResultInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Guid("6075EE51-ED43-48F6-A61C-B7E814D7C7B0")]
    [CLSCompliant(true)]
    [Serializable]
    public class DAVtqResult : OperationResult, _DAVtqResult
    {
        /// <summary>
        /// Formatter used by this result type.
        /// </summary>
        [NotNull]
        private static readonly DAVtqResultFormatter VtqResultFormatter = new DAVtqResultFormatter();

        /// <summary>
        /// Null until a constructor or the Vtq setter assigns it; a result built only from an
        /// exception and error code keeps it null.
        /// </summary>
        [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAVtq _vtq;

        /// <summary>
        /// Constructor (COM only).
        /// </summary>
        public DAVtqResult()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtqResult([CanBeNull] object state, [NotNull] DAVtq vtq) : base(state)
        {
            // Checked after the base call has already run, so the state is stored on the base
            // before a null vtq is rejected.
            if (vtq == null) throw new ArgumentNullException(nameof(vtq));

            // Assigned through the property rather than the field so that the virtual CheckVtq
            // runs, letting a derived class reject an incompatible instance even during
            // construction.
            Vtq = vtq;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DAVtqResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode)
          : base(state, exception, errorCode)
        {
            // An exception may only come with a zero or negative error code; for example, an
            // exception with error code 5 violates this.
            System.Diagnostics.Contracts.Contract.Requires((exception == null) || (errorCode <= 0));
            // Without an exception the error code must be zero or positive, so success never
            // carries a negative code.
            System.Diagnostics.Contracts.Contract.Requires((exception != null) || (errorCode >= 0));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtqResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode,
          [CanBeNull] DAVtq vtq) : base(state, exception, errorCode)
        {
            System.Diagnostics.Contracts.Contract.Requires((exception == null) || (errorCode <= 0));
            System.Diagnostics.Contracts.Contract.Requires((exception != null) || (errorCode >= 0));

            // A null vtq is accepted here, unlike the two-argument constructor, because a failed
            // result usually has no value.
            Vtq = vtq;
        }

        /// <summary>
        /// Copy constructor: the vtq is copied through DAVtq's copy constructor, and a missing vtq
        /// stays null in the copy.
        /// </summary>
        internal DAVtqResult([NotNull] DAVtqResult vtqResult)
          : this(vtqResult.State, vtqResult.Exception, vtqResult.ErrorCode,
              vtqResult.Vtq == null ? null : new DAVtq(vtqResult.Vtq))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAVtqResult([NotNull] SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
            if (info == null) throw new ArgumentNullException(nameof(info));

            // Goes through the setter, so CheckVtq also validates data read back during
            // deserialization; the key "Vtq" must match the one written in GetObjectData.
            Vtq = info.GetObject<DAVtq>("Vtq");
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] DAVtqResult vtqResult1, [CanBeNull] DAVtqResult vtqResult2)
        {
            // If both are the same reference, or both are null, they are equal, return true
            if (ReferenceEquals(vtqResult1, vtqResult2)) return true;
            // If they are not the same reference, but one is null, definitely not equal, return false
            if (ReferenceEquals(vtqResult1, null) || ReferenceEquals(vtqResult2, null)) return false;
            // Otherwise let the member do the comparison
            return vtqResult1.Equals(vtqResult2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] DAVtqResult vtqResult1, [CanBeNull] DAVtqResult vtqResult2)
        {
            // Defined through == so that the null handling and the member comparison stay in one
            // place.
            return !(vtqResult1 == vtqResult2);
        }

        /// <summary>
        /// Status information.
        /// </summary>
        [Description("Status information.")]
        [DefaultValue(StatusInfo.Unknown)]
        [XmlIgnore]
        [ValidValue(StatusInfo.Unknown)]
        [ValidValue(StatusInfo.Good)]
        [ValidValue(StatusInfo.Uncertain)]
        [ValidValue(StatusInfo.Bad)]
        public StatusInfo StatusInfo
        {
            get
            {
                // An exception takes precedence, so a result with an exception reports Unknown
                // even if a vtq is also set.
                if (Exception != null) return StatusInfo.Unknown;
                if (Vtq == null) return StatusInfo.Unknown;
                return Vtq.Quality.StatusInfo;
            }
        }

        /// <summary>
        /// Gets or sets a <see cref="DAVtq"/> (value, timestamp and quality) that is a successful result
        /// of the operation.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DAVtq")]
        [Description("Gets or sets a DAVtq (value, timestamp and quality) that is a successful result of the operation.")]
        [PropertyBehavior(isPreserveValue: true)]
        [ValidValues("BriviNex.EasyOpcClassicFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [DefaultValue(null)]
        public DAVtq Vtq
        {
            get
            {
                return _vtq;
            }
            set
            {
                // Runs before the field is written, so a value rejected by a derived class leaves
                // the previous vtq in place.
                CheckVtq(value); // virtual protected
                _vtq = value;
                // exception and error code consistency already enforced by the constructor.
                Contract.Assert((Exception == null) || (ErrorCode <= 0));
                // These only restate the constructor rules; the setter never changes Exception or
                // ErrorCode.
                Contract.Assert((Exception != null) || (ErrorCode >= 0));
            }
        }

        /// <summary>
        /// Overridden Object.Equals.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            // An exact runtime type match is required, so a DAVtqResult and a derived generic
            // result never compare equal, even with the same members.
            if ((obj == null) || (GetType() != obj.GetType())) return false;
            return MembersEqual((DAVtqResult) obj);
        }

        /// <summary>
        /// Overridden Object.GetHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            // Combines the base hash with the vtq hash, matching MembersEqual, which compares the
            // base members and Vtq.
            return base.GetHashCode() ^ ObjectUtilities.GetHashCode(Vtq);
        }

        /// <summary>
        /// Implements ISerializable
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException(nameof(info));

            base.GetObjectData(info, context);
            // Written under "Vtq", the key the serialization constructor reads.
            info.AddValue("Vtq", Vtq);
        }

        #region _DAVtqResult Members

        string _DAVtqResult.DisplayString
        {
            get { return ToString(); }
        }

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// Provides type-specific formatting for public properties.
        /// </summary>
        protected override OperationResultFormatter Formatter
        {
            // One shared static formatter serves every instance of this type.
            get { return VtqResultFormatter; }
        }

        /// <summary>
        /// Check specified value of <see cref="Vtq"/> property, for possible validity errors.
        /// </summary>
        /// <remarks>
        /// Overriden to prevent the setting of a non-generic <see cref="DAVtq"/> instance.
        /// </remarks>
        protected virtual void CheckVtq([CanBeNull] DAVtq vtq)
        {
        }

        /// <summary>
        /// Compares Vtq with the == operator, so the outcome depends on how DAVtq defines that
        /// operator.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool MembersEqual([NotNull] DAVtqResult vtqResult)
        {
            if (vtqResult == null) throw new ArgumentNullException(nameof(vtqResult));

            bool areEqual =
                    base.MembersEqual(vtqResult) &&
                (vtqResult.Vtq == Vtq);
            return areEqual;
        }

        #endregion

        /// <summary>
        /// Explicit interface implementation (COM only).
        /// </summary>
        Type _DAVtqResult.GetType()
        {
            return base.GetType();
        }
    }
}
