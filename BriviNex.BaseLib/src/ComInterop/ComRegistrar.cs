using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32;

using JetBrains.Annotations;


namespace BriviNex.BaseLib.ComInterop
{
    /// <summary>
    /// Contains the methods to register and unregister COM servers.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The methods are not decorated by <see cref="UIPermissionAttribute"/> or with user consent, because in the server
    /// application this is the responsibility of the user of this class, and on the client side there is technically no permission requirement.</para>
    /// </remarks>
    [ComVisible(false)]
    public static class ComRegistrar
    {
        /// <summary>
        /// Returns a disposable registry key object that represents the HKEY_CLASSES_ROOT root registry
        /// key for 32-bit COM servers and clients.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The return value can be disposed of using <c>using</c> statement in C#.</para>
        /// <para>
        /// 32-bit COM server or client in 32-bit applications or 32-bit operating environment will see normal (or virtual) registry.
        /// 64-bit applications in 64-bit operating environment running on 32-bit server or client will see 64-bit registry, not 32-bit registry.</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        public static RegistryKey OpenClassesRootRegistryKey()
        {
            RegistryKey result = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, RegistryView.Registry32);
            // Requesting RegistryView.Registry64 on a 32-bit system would raise PlatformNotSupportedException.
            // Requesting RegistryView.Registry32 on a 64-bit system will provide the view of classes root to the 32-bit side of the 32/64-bit applications.
            return result;
        }

        /// <summary>
        /// Registers the provided COM class and server in a 32-bit part of the registry.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId="ComRegistrar")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId="RegistryKey")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId="CreateSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId="OpenSubKey")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId="RegisterObject")]
        public static void RegisterObject([NotNull] ComClassRegistration comClassRegistration,
            [NotNull] ComServerRegistration comServerRegistration)
        {
            // The preconditions run before the registry is opened, so invalid arguments never
            // leave a partial registration.
            Contract.Requires<ArgumentNullException>(comClassRegistration != null, "comClassRegistration");
            Contract.Requires<ArgumentException>(!comClassRegistration.IsNull, "A null COM class cannot be registered.");
            Contract.Requires<ArgumentNullException>(comServerRegistration != null, "comServerRegistration");

            // Every registry write goes through the 32-bit view, so a 64-bit process registers
            // where 32-bit clients look.
            using (RegistryKey rootKey = OpenClassesRootRegistryKey())
            {
                comClassRegistration.Register(rootKey);

                // The class key is built by Register above; "B" formats the CLSID in braces, e.g.
                // CLSID\{00000000-0000-0000-0000-000000000000}, which is the form COM looks up.
                string classKeyName = String.Format(CultureInfo.InvariantCulture, @"CLSID\{0:B}", comClassRegistration.Clsid);
                // Opened writable because AppID and LocalServer32 are written below; a null result
                // means the key Register should have created is absent.
                RegistryKey classKey = rootKey.OpenSubKey(classKeyName, true);
                if (classKey == null)
                {
                    throw new SystemException(String.Format(CultureInfo.CurrentCulture,
                        "RegistryKey.OpenSubKey failed in ComRegistrar.RegisterObject for {0}.",
                        classKeyName));
                }

                // An empty AppId means no application identifier, so any earlier AppID value is
                // removed and a re-registration never leaves a stale one behind.
                Guid appId = comServerRegistration.AppId;
                if (appId == Guid.Empty)
                {
                    // Passing false makes the call a no-op when the value does not exist, so
                    // unregistered classes do not throw here.
                    classKey.DeleteValue("AppID", false);
                }
                else
                {
                    // Stored as a braced string, the same form as the CLSID key name.
                    classKey.SetValue("AppID", appId.ToString("B"));
                }

                // Null and empty are treated alike: both clear the local server entry.
                string localServerPath = comServerRegistration.LocalServer32;
                if (String.IsNullOrEmpty(localServerPath))
                {
                    // The whole subtree goes, so nothing of an earlier server path remains; false
                    // suppresses the error when the key is missing.
                    classKey.DeleteSubKeyTree("LocalServer32", false);
                }
                else
                {
                    // CreateSubKey opens the key if it exists, so repeated registration overwrites
                    // the path instead of failing.
                    RegistryKey localServerKey = classKey.CreateSubKey("LocalServer32");
                    if (localServerKey == null)
                    {
                        throw new SystemException("RegistryKey.CreateSubKey failed in ComRegistrar.RegisterObject for LocalServer32.");
                    }
                    // The empty name sets the key's default value, which is where the executable
                    // path is read from.
                    localServerKey.SetValue("", localServerPath);
                }
            }
        }

        /// <summary>
        /// Unregisters the provided COM class in 32-bit part of the registry.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void UnregisterObject([NotNull] ComClassRegistration comClassRegistration)
        {
            Contract.Requires<ArgumentNullException>(comClassRegistration != null, "comClassRegistration");
            Contract.Requires<ArgumentException>(!comClassRegistration.IsNull, "A null COM class cannot be unregistered.");

            // Same 32-bit view as RegisterObject, so unregistration removes what registration
            // wrote.
            using (RegistryKey rootKey = OpenClassesRootRegistryKey())
            {
                comClassRegistration.Unregister(rootKey);
            }
        }
    }
}
