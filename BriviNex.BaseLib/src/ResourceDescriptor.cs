#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using XmlIgnoreAttribute = System.Xml.Serialization.XmlIgnoreAttribute;

#endregion

namespace BriviNex.BaseLib
{
    #region ResourceDescriptor  {BestPractice,PropertyChangedEvent}

    /// <summary>
    /// Contains data defining a resource (mainly, its URL string).
    /// </summary>
    /// <example>
    ///   <code lang="cs" source="..\Examples\BaseLib\ResourceDescriptorExample.cs" />
    ///   <code lang="vbnet" source="..\Examples\BaseLib\ResourceDescriptorExample.vb" />
    /// </example>
    [Designable]
    [Instances("BriviNex.BaseLibFactory.ResourceDescriptorInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(ResourceDescriptor))]
    [Description("Contains data defining a resource (mainly, its URL string).")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_ResourceDescriptor))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("72FE6C7A-D30C-4F39-88FF-C8779DF4B966")]
    [Serializable]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ResourceDescriptorConverter))]
    public class ResourceDescriptor : _ResourceDescriptor, INotifyPropertyChanged, ISerializable
    {
        #region Constants

        public const string DefaultAsString = ""; // {BestPractice/RuntimeDefault}

        // Properties
        public const string DefaultAuthority = null; // Derived {BestPractice/RuntimeDefault}
        public const string DefaultFragment = null; // URI Builder {BestPractice/RuntimeDefault}
        public const string DefaultHost = null; // URI Builder {BestPractice/RuntimeDefault}
        public const bool DefaultIsNull = true; // Classification {BestPractice/RuntimeDefault}
        public const string DefaultPassword = null; // URI Builder {BestPractice/RuntimeDefault}
        public const string DefaultPath = null; // URI Builder {BestPractice/RuntimeDefault}
        public const int DefaultPort = -1; // URI Builder {BestPractice/RuntimeDefault}
        public const string DefaultQuery = null; // URI Builder {BestPractice/RuntimeDefault}
        public const string DefaultScheme = null; // URI Builder {BestPractice/RuntimeDefault}
        public const Uri DefaultUri = null; // URI Builder {BestPractice/RuntimeDefault}
        public const string DefaultUrlString = ""; // {BestPractice/RuntimeDefault}
        public const string DefaultUserName = null; // URI Builder {BestPractice/RuntimeDefault}

        /// <summary>
        /// The "void" scheme name, meaning that the descriptor still contains some information - such as a URI path and query.
        /// </summary>
        public const string VoidScheme = "void"; // Not designer-relevant

        #endregion

        // Events

        /// <summary>
        /// Occurs when property value changes. (Implementation of the INotifyPropertyChanged interface).
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceDescriptor"/> class.
        /// </summary>
        /// <remarks>
        /// The new instance will be initialized to a null value. The implicit scheme will be used,
        /// if one is defined (e.g. by a class inheriting from ResourceDescriptor).
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        public ResourceDescriptor()
            : this("")
        {
            // This is here because of this rule:
            // "A base class should not be able to expose a (overridden) method only when it is initialized."
            Debug.Assert(GetType() != typeof (ResourceDescriptor) || UrlString == "");
        }


        /// <summary>
        /// Initializes a new instance of the ResourceDescriptor class with a given descriptor string.
        /// </summary>
        /// <param name="descriptorString">The descriptor string.</param>
        /// <remarks>
        /// The implicit scheme will be used, if one is defined (e.g. by a class inheriting from
        /// ResourceDescriptor).
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallSystemUriOverloads")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ResourceDescriptor([NotNull] string descriptorString)
        {
            // Contract
            Contract.Requires<ArgumentNullException>(descriptorString != null);

            // Get initial scheme string
            string initialScheme = InitialScheme;

            // Check we need to prepend the default scheme
            if (initialScheme != null && !UriStringContainsScheme(descriptorString))
                descriptorString = initialScheme + ":" + descriptorString;

            // Assign the URL string
            this.UrlString = descriptorString;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceDescriptor"/> class from an existing <see cref="Uri"/> instance.
        /// </summary>
        /// <param name="uri">An existing <see cref="Uri"/> instance; may be <b>null</b>.</param>
        public ResourceDescriptor([CanBeNull] Uri uri)
            : this((uri == null) ? "" : uri.AbsoluteUri)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceDescriptor"/> class with the URL string of another one.
        /// </summary>
        /// <param name="resourceDescriptor">The resource descriptor to copy.</param>
        public ResourceDescriptor([NotNull] ResourceDescriptor resourceDescriptor)
            : this(resourceDescriptor.UrlString)
        {
        }


        /// <summary>
        /// Constructs the instance from serialized data.
        /// </summary>
        /// <param name="info">The SerializationInfo instance with the serialized instance information.</param>
        /// <param name="context">The StreamingContext instance with the serialization context information.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected ResourceDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            // Contract
            Contract.Requires<ArgumentNullException>(info != null);

            this.UrlString = info.GetStringNotNull(@"UrlString");
        }

        #endregion

        #region Instance Data Members

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Occurrences: ToString
        private string _fragment;
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Occurrences: ToString
        private string _host;
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Occurrences: ToString
        private string _password;
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Occurrences: ToString
        private string _path;
        private int _port = -1;
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Occurrences: ToString
        private string _query;
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Occurrences: ToString
        private string _scheme;
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Occurrences: ToString
        private Uri _uri;
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Occurrences: ToString
        private string _urlString;
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] // Occurrences: ToString
        private string _userName;

        private int _updatingUri;
        private int _updatingUrlString;

        #endregion


        #region Static

        /// <summary>
        /// Gets a null instance of the <see cref="ResourceDescriptor"/> class.
        /// </summary>
        /// <value>A null instance of the <see cref="ResourceDescriptor"/> class.</value>
        /// <remarks>A new instance of the class is returned each time the property is retrieved.</remarks>
        [NotNull]
        public static ResourceDescriptor Null
        {
            get { return new ResourceDescriptor(); }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Determines whether the instance values are equal; i.e. determines whether the instances are equivalent.
        /// </summary>
        /// <param name="resourceDescriptor1">Left operand.</param>
        /// <param name="resourceDescriptor2">Right operand.</param>
        /// <returns><b>true</b> if the instance values are equal; <b>false</b> otherwise.</returns>
        /// <remarks>
        /// See the <see cref="Equals(BriviNex.BaseLib.ResourceDescriptor)"/> for a definition of equivalence.
        /// </remarks>
        public static bool operator ==([CanBeNull] ResourceDescriptor resourceDescriptor1, [CanBeNull] ResourceDescriptor resourceDescriptor2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(resourceDescriptor1, resourceDescriptor2))
                return true;
            // If one is null, but not both, return false.
            if (ReferenceEquals(resourceDescriptor1, null) || ReferenceEquals(resourceDescriptor2, null))
                return false;
            // Delegate
            return resourceDescriptor1.Equals(resourceDescriptor2);
        }

    
        /// <summary>
        /// Determines whether the instance values are not equal; i.e. determines whether the instances are not equivalent.
        /// </summary>
        /// <param name="resourceDescriptor1">Left operand.</param>
        /// <param name="resourceDescriptor2">Right operand.</param>
        /// <returns><b>true</b> if the instance values are not equal; <b>false</b> otherwise.</returns>
        /// <remarks>
        /// See the <see cref="Equals(BriviNex.BaseLib.ResourceDescriptor)"/> for a definition of equivalence.
        /// </remarks>
        public static bool operator !=([CanBeNull] ResourceDescriptor resourceDescriptor1, [CanBeNull] ResourceDescriptor resourceDescriptor2)
        {
            // Delegate
            return !(resourceDescriptor1 == resourceDescriptor2);
        }


        /// <summary>
        /// Performs an implicit conversion from <see cref="String"/> to <see cref="ResourceDescriptor"/>.
        /// </summary>
        /// <param name="descriptorString">The descriptor string.</param>
        [SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallSystemUriOverloads")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        [NotNull]
        public static implicit operator ResourceDescriptor([CanBeNull] string descriptorString)
        {
            // Delegate
            return new ResourceDescriptor(descriptorString ?? "");
        }


        /// <summary>
        /// Performs an implicit conversion from <see cref="Uri"/> to <see cref="ResourceDescriptor"/>.
        /// </summary>
        /// <param name="uri">The <see cref="Uri"/> instance to be wrapped; may be <b>null</b>.</param>
        [NotNull]
        public static implicit operator ResourceDescriptor([CanBeNull] Uri uri)
        {
            // Delegate
            return new ResourceDescriptor(uri);
        }

        #endregion

        #region Operations

        /// <summary>
        /// Creates a new instance from a descriptor string.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [SuppressMessage("Microsoft.Usage", "CA2234:PassSystemUriObjectsInsteadOfStrings")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        public static ResourceDescriptor FromString([CanBeNull] string descriptorString)
        {
            // Delegate
            return new ResourceDescriptor(descriptorString ?? "");
        }


        /// <summary>
        /// Creates a new instance from a <see cref="Uri"/> instance.
        /// </summary>
        /// <param name="uri">The <see cref="Uri"/> instance to be wrapped; may be <b>null</b>.</param>
        [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
        [NotNull]
        public static ResourceDescriptor FromUri([CanBeNull] Uri uri)
        {
            // Delegate
            return new ResourceDescriptor(uri);
        }


        [CanBeNull]
        private static string GetSchemeAndAuthority([CanBeNull] string scheme, [CanBeNull] string authority)
        {
            if (scheme == null && authority == null)
                return null;
            string result = (String.IsNullOrEmpty(scheme) ? "" : scheme + ":")
                + (String.IsNullOrEmpty(authority) ? "" : @"//" + authority);
            return result;
        }


        /// <summary>
        /// Returns a bool value indicating whether the specified URI contains a scheme.
        /// </summary>
        /// <param name="uriString">URI string to test.</param>
        private static bool UriStringContainsScheme([NotNull] string uriString)
        {
            return Regex.IsMatch(uriString, @"^[A-Za-z][\+\-\.0-9A-Za-z]*:");
        }
        #endregion

        #region Auxiliary Ctor Data Members (designer-relevant, but hidden)


        /// <summary>
        /// The fragment portion of the URI.
        /// </summary>
        [Category("URI Builder")]
        [DefaultValue(DefaultFragment)]
        [Description("The fragment portion of the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
#if ! SILVERLIGHT
        [IgnoreDataMember]
#endif
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Fragment
        {
            get { return _fragment; }
            set
            {
                if (value == _fragment)
                    return;
                _fragment = value;
                UpdateUrlString();
            }
        }


        /// <summary>
        /// The host name or IP address of the server.
        /// </summary>
        [Category("URI Builder")]
        [DefaultValue(DefaultHost)]
        [Editor("BriviNex.BaseLib.Design.ComputerNameEditor, BriviNex.BaseLibDesign, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof (UITypeEditor))]
        [Description("The Domain Name System (DNS) host name or IP address of a server.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
#if ! SILVERLIGHT
        [IgnoreDataMember]
#endif
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Host
        {
            get { return _host; }
            set
            {
                if (value == _host)
                    return;
                _host = value;
                UpdateUrlString();
            }
        }


        /// <summary>
        /// The user's password.
        /// </summary>
        [Category("URI Builder")]
        [DefaultValue(DefaultPassword)]
        [Description("The password associated with the user that accesses the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
#if ! SILVERLIGHT
        [IgnoreDataMember]
#endif
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Password
        {
            get { return _password; }
            set
            {
                if (value == _password)
                    return;
                _password = value;
                UpdateUrlString();
                // Keep the password as assigned; updating from the URI may have altered it.
                _password = value;
            }
        }


        /// <summary>
        /// The path-related portion of the URI,
        /// i.e. the fragment and query are not included.
        /// </summary>
        [Category("URI Builder")]
        [DefaultValue(DefaultPath)]
        [Description("The path to the resource referenced by the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
#if ! SILVERLIGHT
        [IgnoreDataMember]
#endif
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Path
        {
            get { return _path; }
            set
            {
                if (value == _path)
                    return;
                _path = value;
                UpdateUrlString();
            }
        }


        /// <summary>
        /// The port number of the URI.
        /// </summary>
        [Category("URI Builder")]
        [DefaultValue(DefaultPort)]
        [Description("The port number of the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
#if ! SILVERLIGHT
        [IgnoreDataMember]
#endif
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(-1)] // There is a special case of -1, inherited from .NET Framework Uri behavior
        [ValidValue(0)]
        [ValidValue(1)]
        [ValidValue(65535)]
        [InvalidValue(-2, typeof (ArgumentOutOfRangeException))]
        [InvalidValue(65536, typeof (ArgumentOutOfRangeException))]
        public int Port
        {
            get { return _port; }
            set
            {
                // Contract
                Contract.Requires<ArgumentOutOfRangeException>((-1 <= value) && (value <= 0xFFFF));

                if (value == _port)
                    return;
                _port = value;
                UpdateUrlString();
            }
        }


        /// <summary>
        /// The user's user name.
        /// </summary>
        [Category("URI Builder")]
        [DefaultValue(DefaultUserName)]
        [Description("The user name associated with the user that accesses the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
#if ! SILVERLIGHT
        [IgnoreDataMember]
#endif
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string UserName
        {
            get { return _userName; }
            set
            {
                if (value == _userName)
                    return;
                _userName = value;
                UpdateUrlString();
            }
        }

        #endregion

        #region Derived Ctor Data Members (not designer-relevant)

        /// <summary>
        /// Gets or sets the authority part of the resource URI.
        /// </summary>
        [Category("Derived")]
        [DefaultValue(DefaultAuthority)]
        [Description("An authority part of the resource URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Authority
        {
            get
            {
                if (Host == null && UserName == null && Password == null && Port == -1)
                    return null;
                StringBuilder builder = new StringBuilder();
                if (!String.IsNullOrEmpty(UserName))
                {
                    builder.Append(UserName);
                    if (!String.IsNullOrEmpty(Password))
                    {
                        builder.Append(@":");
                        builder.Append(Password);
                    }
                    builder.Append(@"@");
                }
                builder.Append(Host ?? "");
                if (Port != -1)
                {
                    builder.Append(@":");
                    builder.Append(Port);
                }
                return builder.ToString();
            }
            set
            {
                if (value == null)
                {
                    Host = null;
                    UserName = null;
                    Password = null;
                    Port = -1;
                    return;
                }
                int indexOfClAt = value.IndexOf('@');
                if (indexOfClAt >= 0)
                {
                    UserInfo = value.Left(indexOfClAt);
                    value = value.Mid(indexOfClAt + 1);
                }
                int indexOfColon = value.IndexOf(':');
                if (indexOfColon >= 0)
                {
                    PortString = value.Mid(indexOfColon + 1);
                    value = value.Left(indexOfColon);
                }
                Host = value;
            }
        }


        /// <summary>
        /// A property that reflects combined contents of <see cref="Path"/> and <i>Query</i> properties.
        /// </summary>
        [Category("Derived")]
        [DefaultValue(null)]
        [Description("Gets the concatenated Path and Query properties.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        public string PathAndQuery
        {
            get
            {
                string path = Path;
                string query = Query;
                if (path == null && query == null)
                    return null;
                string result = (path ?? "") + (query ?? "");
                return result;
            }
            set
            {
                if (value == null)
                {
                    Path = null;
                    Query = null;
                    return;
                }

                int indexOfQuestionMark = value.IndexOf('?');
                if (indexOfQuestionMark == -1)
                {
                    Path = value;
                    Query = null;
                    return;
                }

                Path = value.Left(indexOfQuestionMark);
                Query = value.Mid(indexOfQuestionMark);
            }
        }


        /// <summary>
        /// The scheme name of the URI.
        /// </summary>
        [Category("URI Builder")]
        [Description("The scheme name of the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
#if ! SILVERLIGHT
        [IgnoreDataMember]
#endif
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValue("")]
        [ValidValue("FTP")]
        [ValidValue("http")]
        [ValidValue("unknown")]
        [ValidValue(VoidScheme)]
        [ValidValue("xx11++..--")]
        [InvalidValue(" ", typeof (ArgumentException))]
        [InvalidValue(@"!http", typeof (ArgumentException))]
        [InvalidValue(" http", typeof(ArgumentException))]
        [InvalidValue(@"+http", typeof(ArgumentException))]
        [InvalidValue(@"-http", typeof(ArgumentException))]
        [InvalidValue(@".http", typeof(ArgumentException))]
        [InvalidValue(@"/http", typeof (ArgumentException))]
        [InvalidValue(@"1http", typeof(ArgumentException))]
        [InvalidValue(@";http", typeof (ArgumentException))]
        [InvalidValue(@"@http", typeof (ArgumentException))]
        [InvalidValue(@"http!ftp", typeof (ArgumentException))]
        [InvalidValue(@"http&ftp", typeof (ArgumentException))]
        [InvalidValue(@"http/ftp", typeof (ArgumentException))]
        [InvalidValue(@"http;ftp", typeof (ArgumentException))]
        [InvalidValue(@"http@ftp", typeof (ArgumentException))]
        public string Scheme
        {
            get { return _scheme; }
            set
            {
                if (value == _scheme)
                    return;
                _scheme = value;
                UpdateUrlString();
            }
        }


        /// <summary>
        /// Combines the <see cref="Scheme"/> and <see cref="Authority"/> properties into one double-string.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Either the scheme or authority, or even both, may be <b>null</b>.
        /// </para>
        /// <para>
        /// Uri authority is usually <c>Host:Port</c>, and it may be preceded by a username and password:
        /// <c>Username:Password@Host:Port</c>.
        /// </para>
        /// </remarks>
        [Category("Derived")]
        [Description("Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string SchemeAndAuthority
        {
            get { return GetSchemeAndAuthority(Scheme, Authority); }
            set
            {
                if (value == null)
                {
                    Scheme = null;
                    Authority = null;
                    return;
                }

                int indexOfColon = value.IndexOf(':');
                if (indexOfColon == -1)
                {
                    Scheme = null;
                    Authority = value;
                    return;
                }

                Scheme = value.Left(indexOfColon);
                string authority = value.Mid(indexOfColon + 1);
                Authority = authority.StartsWith(@"//", StringComparison.Ordinal) ? authority.Mid(2) : authority;
            }
        }


        /// <summary>
        /// Combines the <see cref="UserName"/> and <see cref="Password"/> properties, separated by a colon.
        /// </summary>
        /// <remarks>
        /// Either the user name or password, or even both, may be <b>null</b>.
        /// </remarks>
        [Category("Derived")]
        [DefaultValue(null)]
        [Description("Gets the UserName and Password properties separated by a colon (:).")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string UserInfo
        {
            get
            {
                string userName = UserName;
                string password = Password;
                if (userName == null && password == null)
                    return null;
                string result = (userName ?? "") + (String.IsNullOrEmpty(password) ? "" : ":" + password);
                return result;
            }
            set
            {
                if (value == null)
                {
                    UserName = null;
                    Password = null;
                    return;
                }

                int indexOfColon = value.IndexOf(':');
                if (indexOfColon == -1)
                {
                    UserName = value;
                    Password = null;
                    return;
                }

                UserName = value.Left(indexOfColon);
                Password = value.Mid(indexOfColon + 1);
            }
        }


        /// <summary>
        /// The scheme name followed by a colon.
        /// </summary>
        /// <remarks>
        /// An empty string is returned when there is no scheme.
        /// </remarks>
        [Category("Derived")]
        [DefaultValue("")]
        [Description("A scheme name followed by a colon.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Prefix
        {
            get
            {
                string scheme = Scheme;

                string result = "";
                if (!String.IsNullOrEmpty(scheme))
                    result = scheme + ":";
                return result;
            }
        }


        /// <summary>
        /// The part of the URI between the question mark (?) and pound symbol (#), if the pound symbol is present;
        /// otherwise, everything after the question mark.
        /// </summary>
        [Category("URI Builder")]
        [DefaultValue(DefaultQuery)]
        [Description("The query information included in the URI.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
#if ! SILVERLIGHT
        [IgnoreDataMember]
#endif
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public string Query
        {
            get { return _query; }
            set
            {
                if (value == _query)
                    return;
                _query = value;
                UpdateUrlString();
            }
        }


        /// <summary>
        /// A <see cref="Uri"/> instance for this resource descriptor.
        /// </summary>
        /// <value>A <see cref="Uri"/> instance, or <b>null</b> if a <see cref="Uri"/> cannot be constructed.</value>
        /// <remarks>
        /// <para>
        /// The <see cref="Uri"/> of a resource descriptor instance may be <b>null</b>. This can happen in the following two cases:
        /// </para>
        /// <para>
        /// <list type="number">
        /// <item><description>The descriptor's <see cref="UrlString"/> does not start with a scheme name followed by a colon,
        /// e.g. "Softing.OPC.TestServer.1", which is a <i>native program ID</i> of a remote OPC COM server.</description></item>
        /// <item><description>The descriptor's <see cref="UrlString"/> is <see cref="Null"/>.</description></item>
        /// </list>
        /// </para>
        /// </remarks>
        [Category("URI Builder")]
        [Description("Gets or sets the Uri instance for this resource descriptor.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
#if ! SILVERLIGHT
        [IgnoreDataMember]
#endif
        [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Runtime.Serialization.IgnoreDataMemberAttribute")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [CanBeNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValue(null)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        public Uri Uri
        {
            get { return _uri; }
            set
            {
                // Prevent recursion
                if (_updatingUri != 0)
                    return;

                if (value == _uri && (value == null || value.ToString() == _uri.ToString()))
                    return;
                BeginUpdatingUri();
                try
                {
                    UrlString = (value == null) ? "" : value.AbsoluteUri;
                    OnPropertyChanged(@"Uri");
                }
                finally
                {
                    EndUpdatingUri();
                }
            }
        }


        /// <summary>
        /// A URL string of the resource.
        /// </summary>
        /// <value>
        /// Uri string of the resource.
        /// </value>
        [DefaultValue(DefaultUrlString)]
        [Description("A URL string of the resource.")]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(string))]
        [ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
        [NotNull]
        public string UrlString
        {
            get { return _urlString; }
            set
            {
                // Actually, too many null-checks everywhere! Simply consider it an invalid UrlString.
                Contract.Requires<ArgumentNullException>(value != null);

                // Prevent recursion
                if (_updatingUrlString != 0)
                    return;

                var oldUrlString = _urlString;
                _urlString = value;
                if (_urlString != oldUrlString)
                    OnUrlStringChanged();
            }
        }


        #endregion

        #region Inherited Properties

        /// <summary>
        /// Determines whether this instance is null; that is, determines whether the <see cref="UrlString"/> property value is an empty string (<see cref="String.Empty"/>).
        /// </summary>
        /// <value><b>True</b> if the <see cref="UrlString"/> property value is an empty string (<see cref="String.Empty"/>); <b>false</b> otherwise.</value>
        [Description("Determines whether the resource descriptor is null.")]
        [Category("Classification")]
        [DefaultValue(DefaultIsNull)]
        public bool IsNull
        {
            get { return UrlString.IsEmpty(); }
        }

        #endregion

        // Methods overriding Object

        #region Overrides of Object

        /// <summary>Determines whether the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>.</summary>
        /// <param name="obj">The <see cref="T:System.Object"></see> to compare with the current <see cref="T:System.Object"></see>. </param>
        /// <returns><b>true</b>, if the specified <see cref="T:System.Object"></see> is equal to the current <see cref="T:System.Object"></see>; otherwise, <b>false</b>.</returns>
        /// <remarks>
        /// See the <see cref="Equals(BriviNex.BaseLib.ResourceDescriptor)"/> for the definition of equality used.
        /// </remarks>
        public override bool Equals(object obj)
        {
            // Cast
            ResourceDescriptor resourceDescriptor = obj as ResourceDescriptor;
            // If type is not good, return
            if (resourceDescriptor == null)
                return false;
            // Delegate
            return Equals(resourceDescriptor);
        }


        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            return UrlString.GetHashCode();
        }


        /// <summary>
        /// Returns the string form of the instance (the <see cref="UrlString"/> property value, unescaped).
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            return Uri.UnescapeDataString(UrlString);
        }

        #endregion

        #region Implementation of ISerializable


        /// <summary>
        /// Populates the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> to populate with data. </param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.Security.SecurityException">
        /// The caller does not have the required permission. </exception>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Contract
            Contract.Requires(info != null);

            // Just implement ISerializable.
            info.AddValue(@"UrlString", UrlString);
        }

        #endregion

        // Methods explicitly implementing the _ResourceDescriptor interface

        #region Explicit Interface Implementations

        // string _ResourceDescriptor.DisplayString ...
        string _ResourceDescriptor.DisplayString
        {
            get { return ToString(); }
        }

        // string _ResourceDescriptor.UrlString ...
        string _ResourceDescriptor.UrlString
        {
            get { return UrlString; }
            set { UrlString = value ?? ""; }
        }
        #endregion

        #region Protected

        ///<summary>
        /// Identifies a scheme to be prepended to a parsed URI string (if it does not already contain a scheme specification)
        /// or to be used in an empty <see cref="ResourceDescriptor"/> instance.
        /// </summary>
        [CanBeNull]
        protected virtual string InitialScheme
        {
            get { return null; }
        }


        [CanBeNull]
        protected string InitialSchemeAndAuthority
        {
            get { return GetSchemeAndAuthority(InitialScheme, null); }
        }


        // Protected Ctor Data Members

        /// <summary>
        /// Increment/decrement counter preventing infinite recursion during updates.
        /// </summary>
        protected int UpdatingUri
        {
            get { return _updatingUri; }
            set
            {
                Contract.Requires((value >= 0), "UpdatingUri >= 0");
                _updatingUri = value;
            }
        }


        /// <summary>
        /// Increment/decrement counter preventing infinite recursion during updates.
        /// </summary>
        protected int UpdatingUrlString
        {
            get { return _updatingUrlString; }
            set
            {
                Contract.Requires(((value >= 0)), "UpdatingUrlString >= 0");
                _updatingUrlString = value;
            }
        }


        // Protected Ctor Methods
        protected void BeginUpdatingUri()
        {
            UpdatingUri++;
        }


        protected void BeginUpdatingUrlString()
        {
            UpdatingUrlString++;
        }


        protected void EndUpdatingUri()
        {
            UpdatingUri--;
        }


        protected void EndUpdatingUrlString()
        {
            UpdatingUrlString--;
        }


        // Protected Methods
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] ResourceDescriptor other)
        {
            // Contract
            Contract.Requires<ArgumentNullException>(other != null);

            bool result = (UrlString == other.UrlString);
            return result;
        }


        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event, passing the name of the changed property.
        /// </summary>
        /// <param name="propertyName">Name of the changed property.</param>
        protected void OnPropertyChanged([NotNull] string propertyName)
        {
            // Contract
            Contract.Requires<ArgumentNullException>(propertyName != null);

            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        protected void ResetScheme()
        {
            Scheme = InitialScheme;
        }


        protected bool ShouldSerializeScheme()
        {
            return Scheme != InitialScheme;
        }


        protected void ResetSchemeAndAuthority()
        {
            SchemeAndAuthority = InitialSchemeAndAuthority;
        }


        protected bool ShouldSerializeSchemeAndAuthority()
        {
            return SchemeAndAuthority != InitialSchemeAndAuthority;
        }


        protected void ResetUri()
        {
            Uri = null;
        }


        protected bool ShouldSerializeUri()
        {
            return Uri != null;
        }

        #endregion

        [NotNull]
        private string PortString
        {
            set
            {
                // Attempt to create a Uri with the specified port, so we can get the port number as it is interpreted from the string
                string uriString = String.Format(CultureInfo.InvariantCulture, "http://host:{0}", value);
                Uri uriWithPort;
                if (!System.Uri.TryCreate(uriString, UriKind.Absolute, out uriWithPort))
                {
                    Port = -1;
                    return;
                }
                Port = uriWithPort.Port;
            }
        }


        private void OnUrlStringChanged()
        {
            // Prevent recursion
            BeginUpdatingUrlString();
            try
            {
                UpdateUriFromUrlString();
                OnPropertyChanged(@"UrlString");
            }
            finally
            {
                EndUpdatingUrlString();
            }
        }


        private void UpdateUrlString()
        {
            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Scheme = !String.IsNullOrEmpty(_scheme) ? _scheme ?? "" : (InitialScheme ?? VoidScheme);
            uriBuilder.Host = _host ?? "";
            uriBuilder.Port = _port;
            uriBuilder.UserName = _userName ?? "";
            uriBuilder.Password = !String.IsNullOrEmpty(_userName) ? _password ?? "" : "";
            uriBuilder.Path = _path ?? "";
            uriBuilder.Query = (_query == null)
                ? ""
                : (_query.StartsWith(@"?", StringComparison.Ordinal) ? _query.Mid(1) : _query);
            uriBuilder.Fragment = (_fragment == null)
                ? ""
                : (_fragment.StartsWith(@"#", StringComparison.Ordinal) ? _fragment.Mid(1) : _fragment);

            UrlString = uriBuilder.ToString();
        }


        /// <summary>
        /// Update all members that are derived from UrlString, except UrlString itself.
        /// </summary>
        private void UpdateUriFromUrlString()
        {
            // Uri
            Uri newUri;
            UriUtilities.TryNew(UrlString, out newUri);
            _uri = newUri;
            OnPropertyChanged(@"Uri");

            // Scheme
            _scheme = _uri == null ? null : _uri.Scheme;

            // Host
            _host = _uri == null ? null : _uri.Host;

            // Port
            _port = _uri == null ? -1 : _uri.Port;


            // UserName, Password
            if (_uri == null)
            {
                _userName = null;
                _password = null;
            }
            else
            {
                string userInfo = _uri.UserInfo;
                int indexOfColon = userInfo.IndexOf(':');
                if (indexOfColon < 0)
                {
                    _userName = userInfo;
                    _password = "";
                }
                else
                {
                    _userName = userInfo.Substring(0, indexOfColon);
                    _password = userInfo.Substring(indexOfColon + 1);
                }
            }


            // Path
            _path = _uri == null ? null : _uri.AbsolutePath;

            // Query, Fragment
            if (_uri == null)
            {
                _query = null;
                _fragment = null;
            }
            else
            {
                _query = _uri.Query;
                _fragment = _uri.Fragment;
            }
        }


        #region Explicit Interface Implementations

        // Type _ResourceDescriptor.GetType() ...
        Type _ResourceDescriptor.GetType()
        {
            return GetType();
        }

        #endregion
    }

    #endregion
}
