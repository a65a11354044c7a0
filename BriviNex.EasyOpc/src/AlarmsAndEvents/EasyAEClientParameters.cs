/*
 * Holds the settings for operations on one OPC Alarms&Events server: the browse chunk size, three
 * queue sizes and the link retrial period. Each setter checks its value and raises PropertyChanged
 * through the inherited OnPropertyChanged, but only when the value actually changes. The copy
 * constructor, CopyTo, Equals, GetHashCode and the XML pair each handle the inherited members
 * first and then the same five values in the same order. ReadXmlElement depends on that order
 * matching WriteXmlElement.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC Alarms&amp;Events
    /// server a whole.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAEClientParameters))]
    [CLSCompliant(true)]
    [MembersFrom(typeof(_EasyClientParameters))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    public class EasyAEClientParameters : EasyClientParameters, _EasyAEClientParameters
    {
        /// <exclude />
        public const int DefaultBrowseNodesChunk = 100;
        /// <exclude />
        public const int DefaultLinkCallbackQueueSize = 2000;
        /// <exclude />
        public const int DefaultLinkRetrialPeriod = 10000;
        /// <exclude />
        public const int DefaultRequestQueueSize = 10000;
        /// <exclude />
        public const int DefaultResponseQueueSize = 50000;

        /// <summary>
        /// Both XML methods qualify element names with this namespace. ReadElementContentAsInt
        /// checks both name and namespace, so changing it makes earlier written XML fail to read.
        /// </summary>
        private const string XmlNs = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.AlarmsAndEvents";

        /// <summary>
        /// Fields start at the Default constants, so a fresh instance equals Default until a setter
        /// changes it.
        /// </summary>
        private int _browseNodesChunk = DefaultBrowseNodesChunk;
        private int _linkCallbackQueueSize = DefaultLinkCallbackQueueSize;
        private int _linkRetrialPeriod = DefaultLinkRetrialPeriod;
        private int _requestQueueSize = DefaultRequestQueueSize;
        private int _responseQueueSize = DefaultResponseQueueSize;

        /// <summary>
        /// Creates an instance and initializes it with default values.
        /// </summary>
        public EasyAEClientParameters()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="clientParameters">Instance to create a copy of.</param>
        public EasyAEClientParameters([NotNull] EasyAEClientParameters clientParameters)
            : base(clientParameters)
        {
            Contract.Requires<ArgumentNullException>(clientParameters != null, nameof(clientParameters));

            // Fields are assigned directly rather than through the setters. No PropertyChanged is
            // raised and no check is repeated; the source values already passed their setters.
            _browseNodesChunk = clientParameters.BrowseNodesChunk;
            _linkCallbackQueueSize = clientParameters.LinkCallbackQueueSize;
            _linkRetrialPeriod = clientParameters.LinkRetrialPeriod;
            _requestQueueSize = clientParameters.RequestQueueSize;
            _responseQueueSize = clientParameters.ResponseQueueSize;
        }

        /// <summary>
        /// A new instance initialized to default values, on each access.
        /// </summary>
        [NotNull]
        public static EasyAEClientParameters Default => new EasyAEClientParameters();

        /// <summary>
        /// Number of nodes requested in one call when browsing for OPC areas or sources.
        /// </summary>
        [Description("Number of nodes requested in one call when browsing for OPC areas or sources.")]
        [DefaultValue(DefaultBrowseNodesChunk)]
        public int BrowseNodesChunk
        {
            get { return _browseNodesChunk; }
            // SetSize rejects values below 1. Its CallerMemberName parameter receives
            // "BrowseNodesChunk" here, because it is called from this setter.
            set { SetSize(ref _browseNodesChunk, value); }
        }

        /// <summary>
        /// Size of the internal queue that holds callback data from the OPC server.
        /// </summary>
        [Description("Size of the internal queue that holds callback data from the OPC server.")]
        [DefaultValue(DefaultLinkCallbackQueueSize)]
        public int LinkCallbackQueueSize
        {
            get { return _linkCallbackQueueSize; }
            set { SetSize(ref _linkCallbackQueueSize, value); }
        }

        /// <summary>
        /// Link retrial period. Number of milliseconds; -1 for infinite.
        /// </summary>
        [Description("Link retrial period. Number of milliseconds.")]
        [DefaultValue(DefaultLinkRetrialPeriod)]
        public int LinkRetrialPeriod
        {
            get { return _linkRetrialPeriod; }
            set
            {
                // A timeout check is used here instead of the size rule, so the value goes
                // straight to Set rather than through SetSize.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
                Set(ref _linkRetrialPeriod, value);
            }
        }

        /// <summary>
        /// The maximum number of requests in a global queue.
        /// </summary>
        [Description("The maximum number of requests in a global queue.")]
        [DefaultValue(DefaultRequestQueueSize)]
        public int RequestQueueSize
        {
            get { return _requestQueueSize; }
            set { SetSize(ref _requestQueueSize, value); }
        }

        /// <summary>
        /// The maximum number of responses in a global queue.
        /// </summary>
        [Description("The maximum number of responses in a global queue.")]
        [DefaultValue(DefaultResponseQueueSize)]
        public int ResponseQueueSize
        {
            get { return _responseQueueSize; }
            set { SetSize(ref _responseQueueSize, value); }
        }

        /// <summary>
        /// Copies all members of this instance to another instance.
        /// </summary>
        /// <param name="target">Instance to copy members to.</param>
        public void CopyTo([NotNull] EasyAEClientParameters target)
        {
            Contract.Requires<ArgumentNullException>(target != null, nameof(target));

            // The inherited members are copied first. The five values then go through the target's
            // setters, which check them again and raise PropertyChanged on the target for each
            // value that differs.
            base.CopyTo(target);
            target.BrowseNodesChunk = BrowseNodesChunk;
            target.LinkCallbackQueueSize = LinkCallbackQueueSize;
            target.LinkRetrialPeriod = LinkRetrialPeriod;
            target.RequestQueueSize = RequestQueueSize;
            target.ResponseQueueSize = ResponseQueueSize;
        }

        /// <inheritdoc />
        public override bool Equals([CanBeNull] object obj)
        {
            // An exact type match is required, so an instance of a derived type never equals an
            // instance of this type, whatever its values.
            if (obj == null || GetType() != obj.GetType())
                return false;
            var other = (EasyAEClientParameters)obj;
            return MembersEqual(other) &&
                   (other.BrowseNodesChunk == BrowseNodesChunk) &&
                   (other.LinkCallbackQueueSize == LinkCallbackQueueSize) &&
                   (other.LinkRetrialPeriod == LinkRetrialPeriod) &&
                   (other.RequestQueueSize == RequestQueueSize) &&
                   (other.ResponseQueueSize == ResponseQueueSize);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Equal instances give equal hashes, but XOR lets different ones collide. With the
            // defaults, LinkRetrialPeriod and RequestQueueSize are both 10000 and cancel out,
            // leaving base ^ 100 ^ 2000 ^ 50000.
            return base.GetHashCode() ^ BrowseNodesChunk ^ LinkCallbackQueueSize ^ LinkRetrialPeriod ^
                   RequestQueueSize ^ ResponseQueueSize;
        }

        /// <inheritdoc />
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Elements are read in the order WriteXmlElement writes them, base members first. Each
            // value passes through its setter, so a stored 0 for a size property fails that
            // setter's check instead of being accepted.
            base.ReadXmlElement(reader);
            BrowseNodesChunk = reader.ReadElementContentAsInt("BrowseNodesChunk", XmlNs);
            LinkCallbackQueueSize = reader.ReadElementContentAsInt("LinkCallbackQueueSize", XmlNs);
            LinkRetrialPeriod = reader.ReadElementContentAsInt("LinkRetrialPeriod", XmlNs);
            RequestQueueSize = reader.ReadElementContentAsInt("RequestQueueSize", XmlNs);
            ResponseQueueSize = reader.ReadElementContentAsInt("ResponseQueueSize", XmlNs);
        }

        /// <inheritdoc />
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // This order must stay in step with ReadXmlElement, which expects each named element
            // at the reader's current position.
            base.WriteXmlElement(writer);
            writer.WriteElementStringAsInt("BrowseNodesChunk", XmlNs, BrowseNodesChunk);
            writer.WriteElementStringAsInt("LinkCallbackQueueSize", XmlNs, LinkCallbackQueueSize);
            writer.WriteElementStringAsInt("LinkRetrialPeriod", XmlNs, LinkRetrialPeriod);
            writer.WriteElementStringAsInt("RequestQueueSize", XmlNs, RequestQueueSize);
            writer.WriteElementStringAsInt("ResponseQueueSize", XmlNs, ResponseQueueSize);
        }

        // A size of at least one: an empty queue or chunk could hold nothing.
        private void SetSize(ref int field, int value, [CallerMemberName] string propertyName = null)
        {
            Contract.Requires<ArgumentOutOfRangeException>(value >= 1);
            // The property name is passed on explicitly. Without it, Set's own CallerMemberName
            // would receive "SetSize" and the event would name the wrong property.
            Set(ref field, value, propertyName);
        }

        private void Set(ref int field, int value, [CallerMemberName] string propertyName = null)
        {
            // Setting an unchanged value returns early, so listeners see no event.
            if (value == field)
                return;
            field = value;
            OnPropertyChanged(propertyName);
        }

        #region _EasyAEClientParameters

        string _EasyAEClientParameters.DisplayString => ToString();

        /// <summary>
        /// These COM members forward to the inherited interface implementations. The casts are
        /// needed to reach members that the base classes implement explicitly.
        /// </summary>
        string _EasyAEClientParameters.StandardName
        {
            get { return ((_Parameters)this).StandardName; }
            set { ((_Parameters)this).StandardName = value; }
        }

        int _EasyAEClientParameters.ExecutionContext
        {
            get { return ((_EasyClientParameters)this).ExecutionContext; }
            set { ((_EasyClientParameters)this).ExecutionContext = value; }
        }

        Type _EasyAEClientParameters.GetType() => GetType();

        #endregion
    }
}
