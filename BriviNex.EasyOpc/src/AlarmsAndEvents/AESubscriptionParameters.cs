using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains event subscription parameters, such as the active flag, notification rate, filter,
    /// and selection of returned attributes.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_AESubscriptionParameters))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_Parameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains event subscription parameters, such as the active flag, notification rate, filter, and selection of returned attributes.")]
    public class AESubscriptionParameters : Parameters, _AESubscriptionParameters
    {
        /// <exclude />
        public const bool DefaultActive = true;
        /// <exclude />
        public const int DefaultNotificationRate = 1000;

        private int _notificationRate = DefaultNotificationRate;
        [NotNull] private AESubscriptionFilter _filter = new AESubscriptionFilter();
        [NotNull] private AEAttributeSetDictionary _returnedAttributesByCategory = new AEAttributeSetDictionary();

        /// <summary>
        /// Creates an instance and initializes it with default values: active, at the default
        /// notification rate, with an empty filter and no attributes returned.
        /// </summary>
        public AESubscriptionParameters()
        {
            Active = DefaultActive;
        }

        /// <summary>
        /// Creates an instance with the given values.
        /// </summary>
        /// <param name="active">Denotes active or inactive subscription.</param>
        /// <param name="notificationRate">Notification rate of the event subscription, in milliseconds.</param>
        /// <param name="filter">Filtering criteria for the event subscription.</param>
        /// <param name="returnedAttributesByCategory">Attributes to be returned with event notifications for each event category.</param>
        public AESubscriptionParameters(bool active, int notificationRate, [NotNull] AESubscriptionFilter filter,
            [NotNull] AEAttributeSetDictionary returnedAttributesByCategory)
        {
            Active = active;
            NotificationRate = notificationRate;
            Filter = filter;
            ReturnedAttributesByCategory = returnedAttributesByCategory;
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static AESubscriptionParameters Default => new AESubscriptionParameters();

        /// <summary>
        /// Denotes active or inactive subscription.
        /// </summary>
        [Description("Denotes active or inactive subscription.")]
        [DefaultValue(DefaultActive)]
        public bool Active { get; set; }

        /// <summary>
        /// Notification rate of the event subscription, in milliseconds.
        /// </summary>
        [Description("Notification rate of the event subscription.")]
        [DefaultValue(DefaultNotificationRate)]
        public int NotificationRate
        {
            get { return _notificationRate; }
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(value), nameof(value));
                _notificationRate = value;
            }
        }

        /// <summary>
        /// Filtering criteria for the event subscription.
        /// </summary>
        [Description("Filtering criteria for the event subscription.")]
        [NotNull]
        public AESubscriptionFilter Filter
        {
            get { return _filter; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
                _filter = value;
            }
        }

        /// <summary>
        /// Attributes to be returned with event notifications for each event category.
        /// </summary>
        [Description("Attributes to be returned with event notifications for each event category.")]
        [NotNull]
        public AEAttributeSetDictionary ReturnedAttributesByCategory
        {
            get { return _returnedAttributesByCategory; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, nameof(value));
                _returnedAttributesByCategory = value;
            }
        }

        /// <summary>
        /// Equality of all members.
        /// </summary>
        public static bool operator ==([CanBeNull] AESubscriptionParameters left, [CanBeNull] AESubscriptionParameters right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Inequality of any member.
        /// </summary>
        public static bool operator !=([CanBeNull] AESubscriptionParameters left, [CanBeNull] AESubscriptionParameters right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Copies properties of this object to the given target object. The filter and the
        /// attribute dictionary are shared, not copied.
        /// </summary>
        public void CopyTo([NotNull] AESubscriptionParameters target)
        {
            Contract.Requires<ArgumentNullException>(target != null, nameof(target));

            target.Active = Active;
            target.NotificationRate = NotificationRate;
            target.Filter = Filter;
            target.ReturnedAttributesByCategory = ReturnedAttributesByCategory;
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (AESubscriptionParameters)obj;
            return (other.Active == Active) && (other.NotificationRate == NotificationRate) &&
                   (other.Filter == Filter) && (other.ReturnedAttributesByCategory == ReturnedAttributesByCategory);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return Active.GetHashCode() ^ NotificationRate ^ Filter.GetHashCode() ^ ReturnedAttributesByCategory.GetHashCode();
        }

        #region _AESubscriptionParameters

        string _AESubscriptionParameters.DisplayString => ToString();

        string _AESubscriptionParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        Type _AESubscriptionParameters.GetType() => GetType();

        void _AESubscriptionParameters.CopyTo(object target)
        {
            CopyTo((AESubscriptionParameters)target);
        }

        #endregion
    }
}
