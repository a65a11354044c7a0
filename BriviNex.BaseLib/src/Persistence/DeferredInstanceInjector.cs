/*
 * Decorates another instance store with named instances that are created only when first loaded. A
 * registration holds the instance's type and a creator delegate. Type and existence queries are
 * answered from the registrations without running the creator, and all other calls are forwarded
 * to the base store. The first LoadInstance of a registered name runs the creator, saves the
 * result into the base store and drops the registration, so later loads come from the base store.
 * Saving or removing a name discards any pending registration for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;

namespace BriviNex.BaseLib.Persistence
{
    [ComVisible(false)]
    public class DeferredInstanceInjector : IInstanceStore
    {
        /// <summary>
        /// Pending registrations keyed by instance name; an entry leaves when its name is loaded,
        /// saved over or removed.
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, DeferredInstance> _deferredInstanceDictionary;

        public DeferredInstanceInjector([NotNull] IInstanceStore baseInstanceStore)
        {
            TraceContracts.NotNull(baseInstanceStore, "baseInstanceStore");

            _deferredInstanceDictionary = new Dictionary<string, DeferredInstance>();
            BaseInstanceStore = baseInstanceStore;
        }

        [NotNull]
        public IInstanceStore BaseInstanceStore { get; private set; }

        public void AddDeferredInstance(
            [NotNull] string name, [NotNull] Type type, [NotNull] Func<object> creator)
        {
            TraceContracts.NotNull(name, "name");
            TraceContracts.NotNull(type, "type");
            TraceContracts.NotNull(creator, "creator");

            // A registered name shadows any base-store instance of the same name, because
            // GetInstanceType, InstanceExists and LoadInstance check the registrations first.
            _deferredInstanceDictionary.AddNew(name, new DeferredInstance(type, creator));
        }

        //
        // IInstanceStore members
        //

        public Type GetInstanceType(string instanceName)
        {
            TraceContracts.NotNull(instanceName, "instanceName");
            TraceContracts.AssertValid(
                (instanceName == null) || !String.IsNullOrEmpty(instanceName),
                "Name of an instance (in an instance store) must not be empty."
            );

            DeferredInstance deferredInstance;
            // Is this a deferred instance?
            if (_deferredInstanceDictionary.TryGetValue(instanceName, out deferredInstance))
            {
                // Answers from the registration, so asking for the type never runs the creator.
                return deferredInstance.Type;
            }
            // No, just redirect to the base store.
            return BaseInstanceStore.GetInstanceType(instanceName);
        }

        public bool InstanceExists(string instanceName)
        {
            TraceContracts.NotNull(instanceName, "instanceName");
            TraceContracts.AssertValid(
                (instanceName == null) || !String.IsNullOrEmpty(instanceName),
                "Name of an instance (in an instance store) must not be empty."
            );

            if (_deferredInstanceDictionary.ContainsKey(instanceName))
                return true;

            // Not a deferred instance; go to the base store.
            return BaseInstanceStore.InstanceExists(instanceName);
        }

        public object LoadInstance(string instanceName)
        {
            TraceContracts.NotNull(instanceName, "instanceName");
            TraceContracts.AssertValid(
                (instanceName == null) || !String.IsNullOrEmpty(instanceName),
                "Name of an instance (in an instance store) must not be empty."
            );

            DeferredInstance deferredInstance;
            // Is this a deferred instance?
            if (_deferredInstanceDictionary.TryGetValue(instanceName, out deferredInstance))
            {
                // The order matters: the instance is saved to the base store before the
                // registration is removed. If the creator or the save throws, the registration
                // stays, and a later load runs the creator again.
                var instance = deferredInstance.Creator();
                BaseInstanceStore.SaveInstance(instanceName, instance);
                _deferredInstanceDictionary.RemoveExisting(instanceName);
                return instance;
            }
            // No, just redirect to the base store.
            return BaseInstanceStore.LoadInstance(instanceName);
        }

        public IEnumerable<string> ListInstances()
        {
            // concatenate a new enumerable both from the current list of deferreds and from the base store
            // the union operation will make sure we are not listing duplicates
            return _deferredInstanceDictionary.Keys.Union(BaseInstanceStore.ListInstances());
        }

        public void RemoveInstance(string instanceName)
        {
            TraceContracts.NotNull(instanceName, "instanceName");
            TraceContracts.AssertValid(
                (instanceName == null) || !String.IsNullOrEmpty(instanceName),
                "Name of an instance (in an instance store) must not be empty."
            );

            // Dictionary.Remove returns false without throwing for an unregistered name, so this
            // clears any pending registration whether or not one exists.
            _deferredInstanceDictionary.Remove(instanceName);

            // Existence is checked first, so removing a name that was only registered, or never
            // present, does not call RemoveInstance on the base store for a missing name.
            if (BaseInstanceStore.InstanceExists(instanceName))
            {
                BaseInstanceStore.RemoveInstance(instanceName);
            }
        }

        public void SaveInstance(string instanceName, object instance)
        {
            TraceContracts.NotNull(instanceName, "instanceName");
            TraceContracts.AssertValid(
                (instanceName == null) || !String.IsNullOrEmpty(instanceName),
                "Name of an instance (in an instance store) must not be empty."
            );

            // The registration is dropped first, so the saved instance wins and the creator never
            // runs for this name.
            _deferredInstanceDictionary.Remove(instanceName);
            BaseInstanceStore.SaveInstance(instanceName, instance);
        }

        #region Nested type: DeferredInstance

        /// <summary>
        /// Pairs the declared instance type with the creator that builds the instance on first
        /// load; both are set only in the constructor.
        /// </summary>
        private class DeferredInstance
        {
            public DeferredInstance([NotNull] Type type, [NotNull] Func<object> creator)
            {
                Type = type;
                Creator = creator;
            }

            [NotNull]
            public Func<object> Creator { get; private set; }

            [NotNull]
            public Type Type { get; private set; }
        }

        #endregion
    }
}
