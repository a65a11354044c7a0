using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Win32;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComInterop
{

/// <summary>
/// Represents a registration of a COM class.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[TypeConverter(typeof(ExpandableObjectConverter)), Serializable]
// ReSharper disable once RedundantExtendsListEntry
[Designable]
[Editor("BriviNex.BaseLib.Design.ComClassRegistrationEditor, BriviNex.BaseLibDesign", typeof(UITypeEditor))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
public partial class ComClassRegistration: INotifyPropertyChanged, ISupportInitialize
{
    #region Public constants

    /// <summary>
    /// Default value of the <see cref="HumanReadableName"/> property.
    /// </summary>
    public const string DefaultHumanReadableName = "";

    /// <summary>
    /// Default value of the <see cref="ObjectId"/> property.
    /// </summary>
    public const string DefaultObjectId = "";

    /// <summary>
    /// Default value of the <see cref="ProgId"/> property.
    /// </summary>
    public const string DefaultProgId = "";

    /// <summary>
    /// Default value of the <see cref="UseComponentCategoriesManager"/> property.
    /// </summary>
    public const bool DefaultUseComponentCategoriesManager = false;

    /// <summary>
    /// Default value of the <see cref="VersionIndependentProgId"/> property.
    /// </summary>
    public const string DefaultVersionIndependentProgId = "";

    #endregion

    #region Public static fields and access methods

    /// <summary>
    /// Default value for the <see cref="Clsid"/> property.
    /// </summary>
    public static readonly Guid DefaultClsid = Guid.Empty;

    /// <summary>
    /// Default value for the <see cref="TypeLibId"/> property.
    /// </summary>
    public static readonly Guid DefaultTypeLibId = Guid.Empty;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ComClassRegistration"/> class.
    /// </summary>
    /// <remarks>
    /// Use this constructor to create a "null" object.
    /// </remarks>
    public ComClassRegistration()
        : this(DefaultClsid, DefaultProgId, DefaultVersionIndependentProgId)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComClassRegistration"/> class.
    /// </summary>
    /// <param name="clsid">The class identifier (CLSID).</param>
    public ComClassRegistration(Guid clsid)
        : this(clsid, DefaultProgId, DefaultVersionIndependentProgId)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComClassRegistration"/> class.
    /// </summary>
    /// <param name="clsid">The class identifier (CLSID).</param>
    /// <param name="progId">A string value indicating the programmatic identifier (ProgID) of the COM object.</param>
    /// <param name="versionIndependentProgId">Version-independent programmatic identifier of the COM object
    /// application.</param>
    /// <param name="implementedCategories">The component categories implemented by the class.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public ComClassRegistration(Guid clsid,
        [NotNull] string progId, [NotNull] string versionIndependentProgId,
        [NotNull] Collection<Guid> implementedCategories)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(progId != null, "progId");
        Contract.Requires<ArgumentNullException>(versionIndependentProgId != null, "versionIndependentProgId");
        Contract.Requires<ArgumentNullException>(implementedCategories != null, "implementedCategories");

        #endregion

        // These setters call the virtual OnPropertyChanged, so a derived override runs before the
        // derived constructor body has run. Each string field starts as null, so every assignment
        // here counts as a change and raises the event.
        this.Clsid = clsid;
        this.HumanReadableName = DefaultHumanReadableName;
        // The caller's collection instance is stored as-is, so later changes made through the
        // caller's reference show up here. Replacing the collection raises no PropertyChanged.
        this.ImplementedCategories = implementedCategories;
        this.ProgId = progId;
        this.VersionIndependentProgId = versionIndependentProgId;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComClassRegistration"/> class.
    /// </summary>
    /// <param name="clsid">The class identifier (CLSID).</param>
    /// <param name="progId">A string value indicating the programmatic identifier (ProgID) of the COM object.</param>
    /// <param name="versionIndependentProgId">Version-independent programmatic identifier of the COM object
    /// application.</param>
    public ComClassRegistration(Guid clsid, [NotNull] string progId, [NotNull] string versionIndependentProgId)
        : this(clsid, progId, versionIndependentProgId, DefaultImplementedCategories)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComClassRegistration"/> class with the values of another one.
    /// </summary>
    /// <param name="other">The registration to copy.</param>
    public ComClassRegistration([NotNull] ComClassRegistration other)
        : this(other.Clsid, other.ProgId, other.VersionIndependentProgId, new Collection<Guid>(new List<Guid>(other.ImplementedCategories)))
    {
        this.HumanReadableName = other.HumanReadableName;
        this.TypeLibId = other.TypeLibId;
    }

    #endregion

    #region Object-like functionality

    /// <summary>
    /// Compares two objects for equality.
    /// </summary>
    /// <param name="first">The first object.</param>
    /// <param name="second">The second object.</param>
    /// <returns>True if the objects are equal, false otherwise.</returns>
    public static bool operator ==([CanBeNull] ComClassRegistration first, [CanBeNull] ComClassRegistration second)
    {
        // Null operands are handled here so that the protected Equals, which requires a non-null
        // argument, is only reached with two real objects. Two null references are equal.
        if (ReferenceEquals(first, second))
            return true;
        if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
            return false;
        return first.Equals(second);
    }

    /// <summary>
    /// Compares two objects for inequality.
    /// </summary>
    /// <param name="first">The first object.</param>
    /// <param name="second">The second object.</param>
    /// <returns>True if the objects are not equal, false otherwise.</returns>
    public static bool operator !=([CanBeNull] ComClassRegistration first, [CanBeNull] ComClassRegistration second)
    {
        // This is defined through == so that the two operators can never disagree, including for
        // null operands.
        return !(first == second);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Default value for the <see cref="ImplementedCategories"/> property.
    /// </summary>
    [NotNull]
    public static Collection<Guid> DefaultImplementedCategories { get { return new Collection<Guid>(); } }

    /// <summary>
    /// Gets a new <see cref="ComClassRegistration"/> object that represents a null registration (<see cref="Guid.Empty"/>).
    /// </summary>
    [NotNull]
    public static ComClassRegistration Null { get { return new ComClassRegistration(); } }

    /// <summary>
    /// Gets or sets the object's class identifier (CLSID).
    /// </summary>
    [Description("COM object's class identifier (CLSID)."),
    Editor("BriviNex.BaseLib.Design.GuidCreateNewEditor, BriviNex.BaseLibDesign", typeof(UITypeEditor)),
    RefreshProperties(RefreshProperties.All)]
    public Guid Clsid { get { return _clsid; } set { var oldValue = _clsid; _clsid = value; if (_clsid != oldValue) OnPropertyChanged(); } }

    /// <summary>
    /// Gets or sets a human readable name that can be displayed in the user interface.
    /// </summary>
    [Description("A human readable name that can be displayed in the user interface."),
    DefaultValue(DefaultHumanReadableName),
    Testing.InvalidValue(null, typeof(ArgumentNullException)),
    NotNull,
    RefreshProperties(RefreshProperties.All)]
    public string HumanReadableName { get { return _humanReadableName; } set { Contract.Requires<ArgumentNullException>(value != null, "value"); var oldValue = _humanReadableName; _humanReadableName = value; if (_humanReadableName != oldValue) OnPropertyChanged(); } }

    /// <summary>
    /// The component categories implemented by the class.
    /// </summary>
    [Description("The component categories implemented by the class."),
    NotNull, DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
    Editor("BriviNex.BaseLib.Design.ImplementedCategoriesEditor, BriviNex.BaseLibDesign", typeof(UITypeEditor)),
    RefreshProperties(RefreshProperties.All)]
    [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
    public Collection<Guid> ImplementedCategories
    {
        get { return _implementedCategories; }
        // Only null is rejected. The collection may be empty, which means no categories are
        // registered.
        protected set { Contract.Requires(value != null);  _implementedCategories = value; }
    }

    /// <summary>
    /// Gets a value indicating whether this object is a null <see cref="ComClassRegistration"/>, that represents no COM
    /// class.
    /// </summary>
    [Description("Determines whether this object is a null COM class registration."),
    Category("Classification"), DefaultValue(true)]
    public bool IsNull { get { return (Clsid == Guid.Empty); } }

    /// <summary>
    /// For editor use only.
    /// </summary>
    [Description("Contains the object ID, i.e. ProgID, {CLSID}, or ProgID/{CLSID}."),
    DefaultValue(DefaultObjectId), NotNull, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
    SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public string ObjectId
    {
        get
        {
            // Empty parts are skipped so that the joined string has no leading slash.
            var list = new List<string>();
            if (!string.IsNullOrEmpty(ProgId))
                list.Add(ProgId);
            // ClsidString is never empty, because Guid.Empty also formats to 38 characters, so the
            // CLSID part is always present. For example, ProgId "A.B" gives "A.B/{…}", and an
            // empty ProgId gives just "{…}".
            if (!string.IsNullOrEmpty(this.ClsidString))
                list.Add(this.ClsidString);
            return string.Join("/", list);
        }
    }

    /// <summary>
    /// Gets or sets a string value indicating the programmatic identifier (ProgID) of the COM object.
    /// </summary>
    [Description("A string value indicating the programmatic identifier (ProgID) of the COM object."),
    DefaultValue(DefaultProgId),
    Testing.InvalidValue(null, typeof(ArgumentNullException)),
    NotNull,
    RefreshProperties(RefreshProperties.All),
    SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    public string ProgId { get { return _progId; } set { Contract.Requires<ArgumentNullException>(value != null, "value"); var oldValue = _progId; _progId = value; if (_progId != oldValue) OnPropertyChanged(); } }

    /// <summary>
    /// Gets or sets the globally unique identifier (GUID) of the Type Library associated with a COM object.
    /// </summary>
    [Description("The globally unique identifier (GUID) of the Type Library associated with a COM object."),
    RefreshProperties(RefreshProperties.All)]
    public Guid TypeLibId { get { return _typeLibId; } set { var oldValue = _typeLibId; _typeLibId = value; if (_typeLibId != oldValue) OnPropertyChanged(); } }

    /// <summary>
    /// Gets or sets version-independent programmatic identifier of the COM object application.
    /// </summary>
    [Description("Version-independent programmatic identifier of the COM object application."),
    DefaultValue(DefaultVersionIndependentProgId),
    Testing.InvalidValue(null, typeof(ArgumentNullException)),
    NotNull,
    RefreshProperties(RefreshProperties.All)]
    public string VersionIndependentProgId { get { return _versionIndependentProgId; } set { Contract.Requires<ArgumentNullException>(value != null, "value");
        var oldValue = _versionIndependentProgId; _versionIndependentProgId = value; if (_versionIndependentProgId != oldValue) OnPropertyChanged(); } }

    #endregion

    #region Public methods

    /// <summary>
    /// Creates a copy of this object.
    /// </summary>
    /// <returns>A clone of this object.</returns>
    [NotNull]
    public ComClassRegistration Clone()
    {
        return new ComClassRegistration(this);
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates")]
    public override bool Equals([CanBeNull] object obj)
    {
        // The runtime types must match exactly, so through this overload a derived instance never
        // equals a base instance, even when every property matches.
        if ((obj == null) || (GetType() != obj.GetType()))
            return false;
        var other = (ComClassRegistration) obj;
        return this.Equals(other);
    }

    /// <summary>
    /// For internal use only.
    /// </summary>
    public override int GetHashCode()
    {
        // ImplementedCategories is left out of the hash because the collection can change while
        // the object sits in a hash table. Leaving it out is allowed because equal objects still
        // hash equally. The string setters reject null, so these hashes never see a null.
        return (Clsid.GetHashCode() ^ HumanReadableName.GetHashCode() ^ ProgId.GetHashCode()
            ^ TypeLibId.GetHashCode() ^ VersionIndependentProgId.GetHashCode());
    }

    /// <summary>
    /// Registers the class.
    /// </summary>
    /// <param name="classesRootRegistryKey">The classes root registry key (HKEY_CLASSES_ROOT on Windows).</param>
    public void Register([NotNull] RegistryKey classesRootRegistryKey)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(classesRootRegistryKey != null, "classesRootRegistryKey");

        #endregion

        // Component categories are written directly under the class key unless a caller asks for
        // the Component Categories Manager, which throws NotImplementedException.
        Register(classesRootRegistryKey, DefaultUseComponentCategoriesManager);
    }

    /// <summary>
    /// Registers the class.
    /// </summary>
    /// <param name="classesRootRegistryKey">The classes root registry key (HKEY_CLASSES_ROOT on Windows).</param>
    /// <param name="useComponentCategoriesManager">true if using the Component Categories Manager; false otherwise.</param>
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "OpenSubKey")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
    public virtual void Register([NotNull] RegistryKey classesRootRegistryKey, bool useComponentCategoriesManager)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(classesRootRegistryKey != null, "classesRootRegistryKey");

        #endregion

        // Open CLSID registry key
        var clsidRootRegistryKey = classesRootRegistryKey.OpenSubKey("CLSID", true);
        // OpenSubKey returns null when the key is missing. The CLSID key is never created here, so
        // it must already exist under the given root, which must be opened for writing.
        if (clsidRootRegistryKey == null)
            throw new SystemException("RegistryKey.OpenSubKey failed in ComClassRegistration.Register for CLSID.");

        // Create CLSID key
        string clsidHyphenatedString = this.Clsid.ToString("B");
        // CreateSubKey opens the key if it exists, so calling Register again overwrites the values
        // instead of failing.
        var clsidRegistryKey = clsidRootRegistryKey.CreateSubKey(clsidHyphenatedString);
        if (clsidRegistryKey == null)
        {
            throw new SystemException(string.Format(CultureInfo.CurrentCulture,
                "RegistryKey.CreateSubKey failed in ComClassRegistration.Register for CLSID\\{0}.",
                clsidHyphenatedString));
        }

        // Register class properties
        this.RegisterClass(clsidRegistryKey);

        // Register optional component categories
        this.RegisterClassCategories(clsidRegistryKey, useComponentCategoriesManager);

        // Register optional programmatic identifier
        if (!string.IsNullOrEmpty(ProgId))
        {
            // ProgID keys sit directly under the classes root, beside CLSID, and each one points
            // back to the class through its own CLSID subkey.
            var progIdRegistryKey = classesRootRegistryKey.CreateSubKey(ProgId);
            if (progIdRegistryKey == null)
            {
                throw new SystemException(string.Format(CultureInfo.CurrentCulture,
                    "RegistryKey.CreateSubKey failed in ComClassRegistration.Register for {0}.",
                    ProgId));
            }
            RegisterProgId(progIdRegistryKey);
        }

        // Register optional version-independent programmatic identifier
        if (!string.IsNullOrEmpty(VersionIndependentProgId))
        {
            var versionIndependentProgIdRegistryKey = classesRootRegistryKey.CreateSubKey(VersionIndependentProgId);
            if (versionIndependentProgIdRegistryKey == null)
            {
                throw new SystemException(string.Format(CultureInfo.CurrentCulture,
                    "RegistryKey.CreateSubKey failed in ComClassRegistration.Register for {0}.",
                    VersionIndependentProgId));
            }
            RegisterVersionIndependentProgId(versionIndependentProgIdRegistryKey);
        }
    }

    /// <summary>
    /// Unregisters the class.
    /// </summary>
    /// <param name="classesRootRegistryKey">The classes root registry key (HKEY_CLASSES_ROOT on Windows).</param>
    public void Unregister([NotNull] RegistryKey classesRootRegistryKey)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(classesRootRegistryKey != null, "classesRootRegistryKey");

        #endregion

        // The default does not use the Component Categories Manager. The category entries are
        // removed together with the CLSID subtree.
        Unregister(classesRootRegistryKey, DefaultUseComponentCategoriesManager);
    }

    /// <summary>
    /// Unregisters the class. 
    /// </summary>
    /// <param name="classesRootRegistryKey">The classes root registry key (HKEY_CLASSES_ROOT on Windows).</param>
    /// <param name="useComponentCategoriesManager">true if using the Component Categories Manager; false otherwise.</param>
    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "OpenSubKey")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
    public virtual void Unregister([NotNull] RegistryKey classesRootRegistryKey, bool useComponentCategoriesManager)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(classesRootRegistryKey != null, "classesRootRegistryKey");

        #endregion

        // The root key is opened writable because the deletes below need write access.
        var clsidRootRegistryKey = classesRootRegistryKey.OpenSubKey("CLSID", true);
        if (clsidRootRegistryKey == null)
            throw new SystemException("RegistryKey.OpenSubKey failed in ComClassRegistration.Register for CLSID.");

        // Unregister optional component categories
        this.UnregisterClassCategories(clsidRootRegistryKey, useComponentCategoriesManager);

        // Unregister class
        this.UnregisterClass(clsidRootRegistryKey);

        // Unregister optional programmatic identifier
        if (!string.IsNullOrEmpty(ProgId))
            classesRootRegistryKey.DeleteSubKeyTree(ProgId);

        // Unregister optional version-independent programmatic identifier
        if (!string.IsNullOrEmpty(VersionIndependentProgId))
            classesRootRegistryKey.DeleteSubKeyTree(VersionIndependentProgId);
    }


    /// <summary>
    /// Returns a <see cref="string"/> that represents the current object.
    /// </summary>
    public override string ToString()
    {
        // A ProgId made only of whitespace falls back to the CLSID here. A null registration
        // prints as the braced Guid.Empty string.
        if (!string.IsNullOrWhiteSpace(this.ProgId))
            return ProgId;
        var clsidHyphenatedString = this.Clsid.ToString("B");
        return clsidHyphenatedString;
    }

    #endregion

    #region Events

    /// <summary>
    /// Occurs when a property value changes. 
    /// </summary>
    [Description("Occurs when a property value changes.")]
    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region ISupportInitialize interface implementation

    /// <summary>
    /// Signals the object that initialization is starting.
    /// </summary>
    public void BeginInit()
    {
        // Designer-generated code serializes this collection as Content, which means it adds items
        // to the existing collection rather than assigning a new one. Clearing it first stops
        // those items piling up on top of earlier contents. The caller may share this collection
        // instance, and it is cleared as well.
        this.ImplementedCategories.Clear();
    }

    /// <summary>
    /// Signals the object that initialization is complete.
    /// </summary>
    public void EndInit()
    {
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Returns whether one object equals another one.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool Equals([NotNull] ComClassRegistration other)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>((object)other != null, "other");

        #endregion

        return
            (other.Clsid == Clsid)
            && (other.HumanReadableName == HumanReadableName)
            && (new GuidSet(other.ImplementedCategories).SetEquals(ImplementedCategories))
            && (other.ProgId == ProgId)
            && (other.TypeLibId == TypeLibId)
            && (other.VersionIndependentProgId == VersionIndependentProgId);
    }

    /// <summary>
    /// Called when a property value changes.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
    protected virtual void OnPropertyChanged([CanBeNull] [CallerMemberName] string propertyName = null)
    {
        // The delegate is copied first so that a handler unsubscribing on another thread between
        // the null check and the call cannot cause a NullReferenceException.
        var eventHandler = PropertyChanged;
        if (eventHandler != null)
            eventHandler(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Performs what is necessary to register the component class.
    /// </summary>
    /// <param name="classRegistryKey">Registry key of the component class.</param>
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "VersionIndependentProgID")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ProgID")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegisterClass")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "TypeLib")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
    protected virtual void RegisterClass([NotNull] RegistryKey classRegistryKey)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(classRegistryKey != null, "classRegistryKey");

        #endregion

        // Register human readable name
        classRegistryKey.SetValue("", this.HumanReadableName);

        // Register optional type library
        if (TypeLibId == Guid.Empty)
        {
            // Guid.Empty means there is no type library. Any TypeLib subkey from an earlier
            // registration is removed, so re-registering after clearing the property leaves
            // nothing stale.
            classRegistryKey.DeleteSubKeyTree("TypeLib", false);
        }
        else
        {
            var typeLibRegistryKey = classRegistryKey.CreateSubKey("TypeLib");
            if (typeLibRegistryKey == null)
                throw new SystemException("RegistryKey.CreateSubKey failed in ComClassRegistration.RegisterClass for TypeLib.");
            // The default value of the TypeLib key holds the braced type-library GUID.
            typeLibRegistryKey.SetValue("", TypeLibId.ToString("B"));
        }

        // Register optional programmatic identifier
        if (string.IsNullOrEmpty(ProgId))
        {
            // Clearing ProgId removes the ProgID subkey that an earlier registration may have
            // left.
            classRegistryKey.DeleteSubKeyTree("ProgID", false);
        }
        else
        {
            var progIdRegistryKey = classRegistryKey.CreateSubKey("ProgID");
            if (progIdRegistryKey == null)
                throw new SystemException("RegistryKey.CreateSubKey failed in ComClassRegistration.RegisterClass for ProgID.");
            // The ProgID subkey's default value stores the ProgId text so that the class can be
            // mapped back to its ProgID.
            progIdRegistryKey.SetValue("", ProgId);
        }

        // Register optional version-independent programmatic identifier
        if (string.IsNullOrEmpty(VersionIndependentProgId))
        {
            // An empty VersionIndependentProgId removes the subkey that an earlier registration
            // may have written.
            classRegistryKey.DeleteSubKeyTree("VersionIndependentProgId", false);
        }
        else
        {
            var versionIndependentProgIdRegistryKey = classRegistryKey.CreateSubKey("VersionIndependentProgID");
            if (versionIndependentProgIdRegistryKey == null)
                throw new SystemException("RegistryKey.CreateSubKey failed in ComClassRegistration.RegisterClass for VersionIndependentProgID.");
            versionIndependentProgIdRegistryKey.SetValue("", VersionIndependentProgId);
        }
    }

    /// <summary>
    /// Performs what is necessary to register the component categories the component class implements.
    /// </summary>
    /// <param name="classRegistryKey">Registry key of the component class.</param>
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegisterClassCategories")]
    protected virtual void RegisterClassCategories([NotNull] RegistryKey classRegistryKey, bool useComponentCategoriesManager)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(classRegistryKey != null, "classRegistryKey");

        #endregion

        // This throws before the registry is touched here. Register has already written the class
        // key and its values by this point, so those stay behind.
        if (useComponentCategoriesManager)
        {
            throw new NotImplementedException(
                "Registering class categories using the Component Categories Manager is not implemented.");
        }

        // An empty collection removes any "Implemented Categories" key left by an earlier
        // registration. Passing false means no exception is thrown when the key is absent.
        if (ImplementedCategories.Count == 0)
        {
            classRegistryKey.DeleteSubKeyTree("Implemented Categories", false);
        }
        else
        {
            var implementedCategoriesRegistryKey = classRegistryKey.CreateSubKey("Implemented Categories");
            if (implementedCategoriesRegistryKey == null)
                throw new SystemException("RegistryKey.CreateSubKey failed in ComClassRegistration.RegisterClassCategories for \"Implemented Categories\".");

            // Create a subkey for each category
            foreach (var category in ImplementedCategories)
            {
                string categoryString = category.ToString("B");

                // Each category is recorded as an empty subkey named by the braced GUID.
                // CreateSubKey opens a key that already exists, so a duplicate category or a
                // repeated registration does no harm.
                var categoryRegistryKey = implementedCategoriesRegistryKey.CreateSubKey(categoryString);
                if (categoryRegistryKey == null)
                    throw new SystemException(string.Format(CultureInfo.CurrentCulture,
                        "RegistryKey.CreateSubKey failed in ComClassRegistration.RegisterClassCategories for \"Implemented Categories\"\\{0}.",
                        categoryString));
            }
        }
    }

    /// <summary>
    /// Performs what is necessary to register a programmatic identifier belonging to the component class.
    /// </summary>
    /// <param name="progIdRegistryKey">Registry key of the programmatic identifier.</param>
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegisterProgId")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
    protected virtual void RegisterProgId([NotNull] RegistryKey progIdRegistryKey)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(progIdRegistryKey != null, "progIdRegistryKey");

        #endregion

        // Register human readable name
        progIdRegistryKey.SetValue("", HumanReadableName);

        // The CLSID subkey under the ProgID key holds the braced class GUID, which links the
        // ProgID to its class.
        var clsidRegistryKey = progIdRegistryKey.CreateSubKey("CLSID");
        if (clsidRegistryKey == null)
            throw new SystemException("RegistryKey.CreateSubKey failed in ComClassRegistration.RegisterProgId for CLSID.");

        // Register reference
        clsidRegistryKey.SetValue("", Clsid.ToString("B"));
    }

    /// <summary>
    /// Performs what is necessary to register a version-independent programmatic identifier belonging to the component
    /// class.
    /// </summary>
    /// <param name="versionIndependentProgIdRegistryKey">Registry key of the version-independent programmatic
    /// identifier.</param>
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegisterVersionIndependentProgId")]
    [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ComClassRegistration")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "CreateSubKey")]
    [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "RegistryKey")]
    protected virtual void RegisterVersionIndependentProgId([NotNull] RegistryKey versionIndependentProgIdRegistryKey)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(versionIndependentProgIdRegistryKey != null, "versionIndependentProgIdRegistryKey");

        #endregion

        // Register human readable name
        versionIndependentProgIdRegistryKey.SetValue("", HumanReadableName);

        var clsidRegistryKey = versionIndependentProgIdRegistryKey.CreateSubKey("CLSID");
        if (clsidRegistryKey == null)
            throw new SystemException("RegistryKey.CreateSubKey failed in ComClassRegistration.RegisterVersionIndependentProgId for CLSID.");

        // Register reference
        clsidRegistryKey.SetValue("", Clsid.ToString("B"));

        // With no ProgId, any existing CurVer subkey is removed. Passing false means no exception
        // is thrown when the subkey is absent.
        if (string.IsNullOrEmpty(ProgId))
            versionIndependentProgIdRegistryKey.DeleteSubKeyTree("CurVer", false);
        else
            versionIndependentProgIdRegistryKey.CreateSubKey("CurVer").SetValue("", ProgId);
    }

    /// <summary>
    /// Performs what is necessary to unregister the component class.
    /// </summary>
    /// <param name="clsidRegistryKey">Registry key of the CLSID.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected virtual void UnregisterClass([NotNull] RegistryKey clsidRegistryKey)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(clsidRegistryKey != null, "clsidRegistryKey");

        #endregion

        // Unregister class
        clsidRegistryKey.DeleteSubKeyTree(Clsid.ToString("B"));
    }

    /// <summary>
    /// Performs what is necessary to unregister the component categories the component implements.
    /// </summary>
    /// <param name="clsidRegistryKey">Registry key of the CLSID.</param>
    protected virtual void UnregisterClassCategories([NotNull] RegistryKey clsidRegistryKey, bool useComponentCategoriesManager)
    {
        #region Contracts

        Contract.Requires<ArgumentNullException>(clsidRegistryKey != null, "clsidRegistryKey");

        #endregion

        // Without the manager there is nothing separate to remove, because the categories live
        // under the class key that UnregisterClass deletes.
        if (useComponentCategoriesManager)
        {
            throw new NotImplementedException(
                "Unregistering class categories using the Component Categories Manager is not implemented.");
        }
    }

    #endregion

    #region Design-time support

    /// <summary>
    /// Resets the <see cref="Clsid"/> property to the default value.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected void ResetClsid()
    {
        Clsid = DefaultClsid;
    }

    /// <summary>
    /// Determines whether the <see cref="Clsid"/> property should be serialized.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected bool ShouldSerializeClsid()
    {
        // Guid.Empty is the default, so a null registration writes no CLSID during designer
        // serialization.
        return this.Clsid != DefaultClsid;
    }

    /// <summary>
    /// Resets the <see cref="ImplementedCategories"/> property to the default value.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected void ResetImplementedCategories()
    {
        // This assigns a fresh empty collection, which detaches from any instance shared with the
        // caller. No PropertyChanged is raised.
        ImplementedCategories = DefaultImplementedCategories;
    }

    /// <summary>
    /// Determines whether the <see cref="ImplementedCategories"/> property should be serialized.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected bool ShouldSerializeImplementedCategories()
    {
        // DefaultImplementedCategories is always a new, empty collection, so the categories are
        // serialized exactly when at least one is present.
        return !(new GuidSet(this.ImplementedCategories).SetEquals(DefaultImplementedCategories));
    }

    /// <summary>
    /// Resets the <see cref="TypeLibId"/> property to the default value.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected void ResetTypeLibId()
    {
        TypeLibId = DefaultTypeLibId;
    }

    /// <summary>
    /// Determines whether the <see cref="TypeLibId"/> property should be serialized.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "TurnOff")]
    protected bool ShouldSerializeTypeLibId()
    {
        // A TypeLibId of Guid.Empty is not serialized. This matches the default that Register
        // treats as "no type library".
        return this.TypeLibId != DefaultTypeLibId;
    }

    #endregion

    #region Private properties

    [NotNull]
    private string ClsidString
    {
        get
        {
            // The "B" format gives 32 hex digits, 4 hyphens and 2 braces, 38 characters in all.
            // This is the same form used for the registry key names.
            string clsidString = this.Clsid.ToString("B");
            return clsidString;
        }
    }

    #endregion

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Guid _clsid;
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private string _humanReadableName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private string _progId;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Guid _typeLibId;
    [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
    private string _versionIndependentProgId;
    private Collection<Guid> _implementedCategories;

    #endregion
}

}
