using System;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;

namespace BriviNex.EasyOpc
{
    partial class ServerDescriptor
    {
        /// <summary>
        /// Initializes an instance with a machine name and the ProgID and CLSID of a COM class registration.
        /// </summary>
        public ServerDescriptor([NotNull] string machineName, [NotNull] ComClassRegistration comClassRegistration)
            : base(machineName, comClassRegistration)
        {
            Contract.Requires<ArgumentNullException>(comClassRegistration != null, nameof(comClassRegistration));

            // As with the (machineName, objectId) constructor, a descriptor built from its parts
            // starts with the "opcda" scheme.
            Scheme = DefaultScheme;
        }

        /// <summary>
        /// Initializes an instance with a machine name and a CLSID.
        /// </summary>
        public ServerDescriptor([NotNull] string machineName, Guid clsid)
            : base(machineName, clsid)
        {
            Scheme = DefaultScheme;
        }
    }
}
