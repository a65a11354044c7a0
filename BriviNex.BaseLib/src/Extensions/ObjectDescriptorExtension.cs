using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Runtime.InteropServices;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="ObjectDescriptor"/> class.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [ComVisible(false)]
    public static class ObjectDescriptorExtension
    {
        /// <summary>
        /// Tests if an instance can be created from the descriptor.
        /// </summary>
        /// <remarks>
        /// Currently only tests COM descriptors for the ability to instantiate it.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static bool CanInstantiate([NotNull] this ObjectDescriptor objectDescriptor)
        {
            Contract.Requires<ArgumentNullException>(objectDescriptor != null, "objectDescriptor");

            // A null descriptor is reported as not instantiable without trying to create anything.
            if (objectDescriptor.IsNull)
                return false;
            try
            {
                // Try any interface that supports IUnknown; e.g. IUnknown.
                const string iidIUnknown = "{00000000-0000-0000-C000-000000000046}";
                // Every COM object supports IUnknown, so it is the least demanding interface to
                // ask for. This really creates an instance, and the result is discarded.
                CreateInstance(objectDescriptor, Guid.Parse(iidIUnknown)); // should not throw exception
                return true;
            }
            catch (Exception)
            {
                // Any failure counts as not instantiable, including the NotSupportedException
                // thrown for a remote machine name.
                return false;
            }
        }

        /// <summary>
        /// Creates an instance of a class described by the <paramref name="objectDescriptor"/> class, supporting the interface with specified IID,
        /// returning it as an <see cref="object"/>.
        /// Extension method.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "iid")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        public static object CreateInstance([NotNull] this ObjectDescriptor objectDescriptor, Guid iid)
        {
            Contract.Requires<ArgumentNullException>(objectDescriptor != null, "objectDescriptor");
            Contract.Requires<InvalidOperationException>((objectDescriptor == null) || !objectDescriptor.IsNull, "Cannot create an instance from a null object descriptor.");

            // Any non-empty machine name is refused before any lookup is made.
            if (!string.IsNullOrEmpty(objectDescriptor.MachineName))
                throw new NotSupportedException("Remote object instantiation is not supported.");

            // If the server class is a CLSID, use it directly; otherwise, convert it into CLSID now.
            var clsid = Guid.Empty;
            // The text is parsed as a GUID first. Only text that does not parse is resolved as a
            // ProgID.
            if (!Guid.TryParse(objectDescriptor.ServerClass, out clsid))
            {
                // It is a ProgID.
                clsid = ProgIdToClsid(objectDescriptor.ServerClass);
            }

            object result = Globals.CreateInstance(clsid, iid);
            return result;
        }

        /// <summary>
        /// Creates an instance of a class described by the <paramref name="objectDescriptor"/> class, supporting the interface with specified IID,
        /// returning it as an instance of a class that implements the interface.
        /// Extension method.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Security.SecuritySafeCritical]
        public static TInterface CreateInstance<TInterface>([NotNull] this ObjectDescriptor objectDescriptor) where TInterface: class
        {
            Contract.Requires<ArgumentNullException>(objectDescriptor != null, "objectDescriptor");
            Contract.Requires<InvalidOperationException>((objectDescriptor == null) || !objectDescriptor.IsNull, "Cannot create an instance from a null object descriptor.");

            // Type.GUID comes from the GuidAttribute when one is present, so the interface's GUID
            // must match the COM IID.
            Guid iid = typeof(TInterface).GUID;
            // The cast throws InvalidCastException if the created object is not a TInterface.
            TInterface result = (TInterface) CreateInstance(objectDescriptor, iid);
            return result;
        }

        [System.Security.SecuritySafeCritical]
        private static Guid ProgIdToClsid([NotNull] string progId)
        {
            return Globals.ClsidFromProgId(progId);
        }
    }
}
