using System;
using System.ComponentModel;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Net
{
    /// <summary>
    /// Network credential (user name, password and domain) that notifies about changes of its properties.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Description("Network credential (user name, password and domain) that notifies about changes of its properties.")]
    public class NetworkCredential2 : ICredentials, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a new credential with empty user name, password and domain.
        /// </summary>
        /// <remarks>
        /// Each call gives a new instance, because its holders change its properties in place.
        /// </remarks>
        [NotNull]
        public static NetworkCredential2 Empty
        {
            get { return new NetworkCredential2(); }
        }

        /// <summary>
        /// Converts to a <see cref="NetworkCredential"/> with the same user name, password and domain.
        /// </summary>
        [CanBeNull]
        public static implicit operator NetworkCredential([CanBeNull] NetworkCredential2 networkCredential)
        {
            return (networkCredential == null)
                ? null
                : new NetworkCredential(networkCredential.UserName, networkCredential.Password, networkCredential.Domain);
        }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        [DefaultValue("")]
        [Description("The user name.")]
        [NotNull]
        public string UserName
        {
            get { return _userName; }
            set { SetField(ref _userName, value); }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        [DefaultValue("")]
        [Description("The password.")]
        [NotNull]
        public string Password
        {
            get { return _password; }
            set { SetField(ref _password, value); }
        }

        /// <summary>
        /// Gets or sets the domain.
        /// </summary>
        [DefaultValue("")]
        [Description("The domain.")]
        [NotNull]
        public string Domain
        {
            get { return _domain; }
            set { SetField(ref _domain, value); }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns the credential for the specified URI and authentication type.
        /// </summary>
        public NetworkCredential GetCredential(Uri uri, string authType)
        {
            return this;
        }

        /// <summary>
        /// Determines whether the specified object is a credential with the same user name, password and domain.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as NetworkCredential2;
            return other != null && other.GetType() == GetType()
                && other.UserName == UserName && other.Password == Password && other.Domain == Domain;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            return UserName.GetHashCode() ^ Password.GetHashCode() ^ Domain.GetHashCode();
        }

        private void SetField([NotNull] ref string field, [CanBeNull] string value, [CallerMemberName] string propertyName = null)
        {
            // A null is kept as an empty string, as in System.Net.NetworkCredential.
            value = value ?? "";
            if (value == field)
                return;
            field = value;
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
        }

        [NotNull] private string _userName = "";
        [NotNull] private string _password = "";
        [NotNull] private string _domain = "";
    }
}
