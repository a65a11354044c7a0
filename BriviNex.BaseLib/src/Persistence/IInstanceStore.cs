using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Persistence
{
    /// <summary>
    /// Interface of an object that holds objects.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public interface IInstanceStore
    {
        /// <summary>
        /// Gets the type of an object identified by its name (or null, if creation of the object is not possible).
        /// </summary>
        [CanBeNull]
        Type GetInstanceType([NotNull] string instanceName);

        /// <summary>
        /// Tells whether an object with the given name is present in the store, so a caller can
        /// check before LoadInstance or RemoveInstance.
        /// </summary>
        bool InstanceExists([NotNull] string instanceName);

        /// <summary>
        /// Loads an object with a given name (the object is loaded via the object access object).
        /// </summary>
        [CanBeNull]
        object LoadInstance([NotNull] string instanceName);

        /// <summary>
        /// Returns a collection of the list of names of instances (i.e. objects) which are present in the store.
        /// </summary>
        [NotNull]
        IEnumerable<string> ListInstances();

        /// <summary>
        /// Removes an object with a given name.
        /// </summary>
        void RemoveInstance([NotNull] string instanceName);

        /// <summary>
        /// Saves an object with a given name.
        /// </summary>
        void SaveInstance([NotNull] string instanceName, [CanBeNull] object instance);
    }
}
