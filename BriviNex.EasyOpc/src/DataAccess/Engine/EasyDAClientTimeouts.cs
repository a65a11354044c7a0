#define CODE_ANALYSIS

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

#region Contracts

using System.Diagnostics.Contracts;
#if CONTRACTS_FULL || CONTRACTS_PRECONDITIONS || CONTRACTS_POSTCONDITIONS || CONTRACTS_INVARIANTS
using System.Diagnostics.Contracts.Internal;
#endif

#endregion

namespace BriviNex.EasyOpc.DataAccess.Engine
{
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[Guid("C125C473-5CE0-42B1-BCA8-0DABB85D796E")]
[ComDefaultInterface(typeof(_EasyDAClientTimeouts))]
[TypeConverter(typeof(ExpandableObjectConverter))]
[CLSCompliant(true)]
[Designable]

[Description("Specifies the maximum amount of time the various operations are allowed to take.")]
[MembersFrom(typeof(_Parameters))]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]

#region Testability

[Instances("BriviNex.EasyOpcClassicFactory.DataAccess.Engine.EasyDAClientTimeoutsInstances,"
    + " BriviNex.EasyOpcClassicFactory, Version=5.35.442.1, Culture=neutral,"
    + " PublicKeyToken=6faddca41dacb409")]

[Instances(typeof(EasyDAClientTimeouts))]

[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib,"
    + " Version=5.35.442.1, Culture=neutral,"
    + " PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib,"
    + " Version=5.35.442.1, Culture=neutral,"
    + " PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib,"
    + " Version=5.35.442.1, Culture=neutral, PublicKeyToken="
    + "6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib,"
    + " Version=5.35.442.1, Culture=neutral, PublicKeyToken="
    + "6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib,"
    + " Version=5.35.442.1, Culture=neutral, PublicKeyToken="
    + "6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib,"
    + " Version=5.35.442.1, Culture=neutral, PublicKeyToken="
    + "6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib,"
    + " Version=5.35.442.1, Culture=neutral, PublicKeyToken="
    + "6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib,"
    + " Version=5.35.442.1, Culture=neutral, PublicKeyToken="
    + "6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib,"
    + " Version=5.35.442.1, Culture=neutral, PublicKeyToken="
    + "6faddca41dacb409")]
#endregion  // Testability

// ReSharper disable once DesignCategory
public class EasyDAClientTimeouts: Parameters, _EasyDAClientTimeouts, INotifyPropertyChanged
{
    #region Constants

    public const int DefaultBrowseAccessPaths = 60000;
    public const int DefaultBrowseNodes = 60000;
    public const int DefaultBrowseProperties = 60000;
    public const int DefaultBrowseServers = 60000;
    public const int DefaultGetProperty = 60000;
    public const int DefaultReadItem = 60000;
    public const int DefaultWriteItem = 60000;

    #endregion

    #region Fields

    int _browseAccessPaths = DefaultBrowseAccessPaths;
    int _browseNodes = DefaultBrowseNodes;
    int _browseProperties = DefaultBrowseProperties;
    int _browseServers = DefaultBrowseServers;
    int _getProperty = DefaultGetProperty;
    int _readItem = DefaultReadItem;
    int _writeItem = DefaultWriteItem;

    #endregion

    string _EasyDAClientTimeouts.DisplayString { get { return ToString(); } }

    string _EasyDAClientTimeouts.StandardName
    {
        get { return ((_Parameters)this).StandardName; }
        set { ((_Parameters)this).StandardName = value; }
    }

    Type _EasyDAClientTimeouts.GetType()
    {
        return GetType();
    }

    #region Construction

    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
    [SecuritySafeCritical]
    public EasyDAClientTimeouts()
    {
    }


    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDAClientTimeouts(
        [NotNull] EasyDAClientTimeouts timeouts
        )
    {
        #region Contract
        if (timeouts == null)
            throw new ArgumentNullException("timeouts");
        #endregion

        _browseAccessPaths = DefaultBrowseAccessPaths;
        _browseNodes = DefaultBrowseNodes;
        _browseProperties = DefaultBrowseProperties;
        _browseServers = DefaultBrowseServers;
        _getProperty = DefaultGetProperty;
        _readItem = DefaultReadItem;
        _writeItem = DefaultWriteItem;

        _browseAccessPaths = timeouts.BrowseAccessPaths;
        _browseNodes = timeouts.BrowseNodes;
        _browseProperties = timeouts.BrowseProperties;
        _browseServers = timeouts.BrowseServers;
        _getProperty = timeouts.GetProperty;
        _readItem = timeouts.ReadItem;
        _writeItem = timeouts.WriteItem;
    }

    #endregion

    #region Default

    [NotNull]
    public static EasyDAClientTimeouts Default
    {
        get { return new EasyDAClientTimeouts(); }
    }

    #endregion

    #region Equality operators

    public static bool operator ==(
        [CanBeNull] EasyDAClientTimeouts clientTimeouts1,
        [CanBeNull] EasyDAClientTimeouts clientTimeouts2
        )
    {
        if (ReferenceEquals(clientTimeouts1, clientTimeouts2))
            return true;
        if (ReferenceEquals(clientTimeouts1, null) || ReferenceEquals(clientTimeouts2, null))
            return false;

        return clientTimeouts1.Equals((object)clientTimeouts2);
    }


    public static bool operator !=(
        [CanBeNull] EasyDAClientTimeouts clientTimeouts1,
        [CanBeNull] EasyDAClientTimeouts clientTimeouts2
        )
    {
        return !(clientTimeouts1 == clientTimeouts2);
    }

    #endregion

    #region Public properties

    #region BrowseAccessPaths

    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.35.442.1,"
        + " Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue(DefaultBrowseAccessPaths)]
    [Description("Browse access paths timeout. Number of milliseconds.")]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    public int BrowseAccessPaths
    {
        get { return _browseAccessPaths; }
        set
        {
            #region Contract
            Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            #endregion

            if (value == _browseAccessPaths)
                return;
            _browseAccessPaths = value;
            OnPropertyChanged("BrowseAccessPaths");
        }
    }

    #endregion

    #region BrowseNodes

    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.35.442.1,"
        + " Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue(DefaultBrowseNodes)]
    [Description("Browse nodes timeout. Number of milliseconds.")]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    public int BrowseNodes
    {
        get { return _browseNodes; }
        set
        {
            #region Contract
            Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            #endregion

            if (value == _browseNodes)
                return;
            _browseNodes = value;
            OnPropertyChanged("BrowseNodes");
        }
    }

    #endregion

    #region BrowseProperties

    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.35.442.1,"
        + " Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue(DefaultBrowseProperties)]
    [Description("Browse properties timeout. Number of milliseconds.")]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    public int BrowseProperties
    {
        get { return _browseProperties; }
        set
        {
            #region Contract
            Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            #endregion

            if (value == _browseProperties)
                return;
            _browseProperties = value;
            OnPropertyChanged("BrowseProperties");
        }
    }

    #endregion

    #region BrowseServers

    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.35.442.1,"
        + " Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue(DefaultBrowseServers)]
    [Description("Browse servers timeout. Number of milliseconds.")]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    public int BrowseServers
    {
        get { return _browseServers; }
        set
        {
            #region Contract
            Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            #endregion

            if (value == _browseServers)
                return;
            _browseServers = value;
            OnPropertyChanged("BrowseServers");
        }
    }

    #endregion

    #region GetProperty

    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.35.442.1,"
        + " Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue(DefaultGetProperty)]
    [Description("Get property timeout. Number of milliseconds.")]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    public int GetProperty
    {
        get { return _getProperty; }
        set
        {
            #region Contract
            Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            #endregion

            if (value == _getProperty)
                return;
            _getProperty = value;
            OnPropertyChanged("GetProperty");
        }
    }

    #endregion

    #region ReadItem

    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.35.442.1,"
        + " Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue(DefaultReadItem)]
    [Description("Read item timeout. Number of milliseconds.")]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    public int ReadItem
    {
        get { return _readItem; }
        set
        {
            #region Contract
            Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            #endregion

            if (value == _readItem)
                return;
            _readItem = value;
            OnPropertyChanged("ReadItem");
        }
    }

    #endregion

    #region WriteItem

    [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.35.442.1,"
        + " Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [DefaultValue(DefaultWriteItem)]
    [Description("Write item timeout. Number of milliseconds.")]
    [PropertyBehavior(true)]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(2222)]
    [ValidValue(33333333)]
    [ValidValue(int.MaxValue)]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    public int WriteItem
    {
        get { return _writeItem; }
        set
        {
            #region Contract
            Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            #endregion

            if (value == _writeItem)
                return;
            _writeItem = value;
            OnPropertyChanged("WriteItem");
        }
    }

    #endregion

    #endregion

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void CopyTo(
        [NotNull] EasyDAClientTimeouts target
        )
    {
        #region Contract
        if (target == null)
            throw new ArgumentNullException("target");
        #endregion

        target.BrowseAccessPaths = BrowseAccessPaths;
        target.BrowseNodes = BrowseNodes;
        target.BrowseProperties = BrowseProperties;
        target.BrowseServers = BrowseServers;
        target.GetProperty = GetProperty;
        target.ReadItem = ReadItem;
        target.WriteItem = WriteItem;
    }


    public override bool Equals(
        [CanBeNull] object obj
        )
    {
        if (obj == null || GetType() != obj.GetType())
            return false;
        var clientTimeouts = (EasyDAClientTimeouts)obj;
        return
            clientTimeouts.BrowseAccessPaths == BrowseAccessPaths
            && clientTimeouts.BrowseNodes == BrowseNodes
            && clientTimeouts.BrowseProperties == BrowseProperties
            && clientTimeouts.BrowseServers == BrowseServers
            && clientTimeouts.GetProperty == GetProperty
            && clientTimeouts.ReadItem == ReadItem
            && clientTimeouts.WriteItem == WriteItem;
    }


    public override int GetHashCode()
    {
        return
            BrowseAccessPaths.GetHashCode()
            ^ BrowseNodes.GetHashCode()
            ^ BrowseProperties.GetHashCode()
            ^ BrowseServers.GetHashCode()
            ^ GetProperty.GetHashCode()
            ^ ReadItem.GetHashCode()
            ^ WriteItem.GetHashCode();
    }

    #region INotifyPropertyChanged Implementation

    [NonSerialized]
    PropertyChangedEventHandler _propertyChanged;


    [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
    protected virtual void OnPropertyChanged(
        [CallerMemberName] [CanBeNull] string propertyName = null
        )
    {
        _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }


    [Description("Occurs when a property value changes.")]
    public event PropertyChangedEventHandler PropertyChanged
    {
        add
        {
            PropertyChangedEventHandler previousHandler, newHandler;
            do
            {
                previousHandler = _propertyChanged;
                newHandler = (PropertyChangedEventHandler) Delegate.Combine(previousHandler, value);
            } while (Interlocked.CompareExchange(ref _propertyChanged, newHandler, previousHandler)
                != previousHandler);
        }
        remove
        {
            PropertyChangedEventHandler previousHandler, newHandler;
            do
            {
                previousHandler = _propertyChanged;
                newHandler = (PropertyChangedEventHandler) Delegate.Remove(previousHandler, value);
            } while (Interlocked.CompareExchange(ref _propertyChanged, newHandler, previousHandler)
                != previousHandler);
        }
    }

    #endregion
}

}
