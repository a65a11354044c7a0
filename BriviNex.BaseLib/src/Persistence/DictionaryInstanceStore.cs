using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

using JetBrains.Annotations;


namespace BriviNex.BaseLib.Persistence
{

/// <summary>
/// Component that allows to store named values in a design-mode friendly way.
/// </summary>
/// <remarks>
/// This class can be used external or as a design-time connector.
/// However, the primary design time use is from within other system components:
/// Setting the default properties of the components that use it without manual steps.
/// Supports value type preservation.
/// </remarks>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
public class DictionaryInstanceStore : IInstanceStore
{

    /// <summary>
    /// Keys are instance names; values are the stored copies, which may be null.
    /// </summary>
    [NotNull]
    private readonly StringObjectDictionary _instanceDictionary = new StringObjectDictionary();

    /// <summary>
    /// Occurs when an instance is cloned.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This event may occur several times during one call to one of the methods
    /// <see cref="GetInstanceType">GetInstanceType</see> and
    /// <see cref="LoadInstance">LoadInstance</see>,
    /// and once during one call to the method
    /// <see cref="SaveInstance">SaveInstance</see>.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
    [field: NonSerialized]
    public event EventHandler<InstanceCloningEventArgs> InstanceCloning;

    #region IInstanceStore Members

    /// <summary>
    /// Gets the type of an instance that is (or would be) saved under specified name.
    /// </summary>
    /// <param name="instanceName">Name of the instance.</param>
    /// <returns>Type of the instance, or <c>null</c> if no instance is stored under that name.</returns>
    [PublicAPI]
    public Type GetInstanceType(string instanceName)
    {
        Contract.Requires<ArgumentNullException>(instanceName != null, nameof(instanceName));
        // The null test keeps this check from also failing for null, so a null name raises only
        // ArgumentNullException and an empty one only ArgumentException. The same pair guards
        // every public member.
        Contract.Requires<ArgumentException>(instanceName == null || !String.IsNullOrEmpty(instanceName),
            "Name of an instance (in an instance store) must not be empty.");

        // Reads the stored object directly, without cloning, so no InstanceCloning event is raised
        // here.
        object instance = GetInstance(instanceName);
        return (instance == null) ? null : instance.GetType();
    }

    /// <summary>
    /// Determines whether an instance of the specified name exists.
    /// </summary>
    /// <param name="instanceName">Name of the instance.</param>
    [PublicAPI]
    public bool InstanceExists(string instanceName)
    {
        Contract.Requires<ArgumentNullException>(instanceName != null, nameof(instanceName));
        Contract.Requires<ArgumentException>(instanceName == null || !String.IsNullOrEmpty(instanceName),
            "Name of an instance (in an instance store) must not be empty.");

        return _instanceDictionary.ContainsKey(instanceName);
    }

    /// <summary>
    /// Loads the instance by the specified name.
    /// </summary>
    [PublicAPI]
    public object LoadInstance(string instanceName)
    {
        // from IXxxStore interface
        Contract.Requires<ArgumentNullException>(instanceName != null, nameof(instanceName));
        Contract.Requires<ArgumentException>(instanceName == null || !String.IsNullOrEmpty(instanceName),
            "Name of an instance (in an instance store) must not be empty.");

        // The stored copy is cloned again, so changes a caller makes to the result do not reach
        // the store, unless cloning fell back to returning the same reference.
        return CloneInstance(GetInstance(instanceName));
    }

    /// <summary>
    /// Lists all existing instance names.
    /// </summary>
    [PublicAPI]
    public IEnumerable<string> ListInstances()
    {
        return _instanceDictionary.Keys;
    }

    /// <summary>
    /// Removes the instance from the store.
    /// </summary>
    [PublicAPI]
    public void RemoveInstance(string instanceName)
    {
        // from IXxxStore interface
        Contract.Requires<ArgumentNullException>(instanceName != null, nameof(instanceName));
        Contract.Requires<ArgumentException>(instanceName == null || !String.IsNullOrEmpty(instanceName),
            "Name of an instance (in an instance store) must not be empty.");

        _instanceDictionary.RemoveExisting(instanceName);
    }

    /// <summary>
    /// Saves the instance via specified name.
    /// </summary>
    [PublicAPI]
    public void SaveInstance(string instanceName, object instance)
    {
        // from IXxxStore interface
        Contract.Requires<ArgumentNullException>(instanceName != null, nameof(instanceName));
        Contract.Requires<ArgumentException>(instanceName == null || !String.IsNullOrEmpty(instanceName),
            "Name of an instance (in an instance store) must not be empty.");

        // Cloned on the way in as well, so later changes to the caller's object are not seen by
        // the store. Saving under an existing name replaces the earlier value; a null instance is
        // stored as null.
        _instanceDictionary[instanceName] = CloneInstance(instance);
    }

    #endregion IInstanceStore Members


    /// <summary>
    /// Clones the instance.
    /// </summary>
    [CanBeNull]
    protected virtual object CloneInstance([CanBeNull] object instance)
    {
        // A null instance is neither cloned nor reported through the event.
        if (instance == null)
            return null;

        Type instanceType = instance.GetType();

        // Order matters: ICloneable wins over a copy constructor, and both are tried before the
        // value-type copy. Each branch raises the event before cloning, so handlers see the chosen
        // method even when the clone step throws.
        ICloneable cloneable = instance as ICloneable;
        if (cloneable != null)
        {
            RaiseInstanceCloning(new InstanceCloningEventArgs(CloneInstanceMethod.Cloneable, instanceType));
            return cloneable.Clone();
        }

        // Looks for a public constructor taking one argument of the instance's own runtime type.
        ConstructorInfo constructorInfo = instanceType.GetConstructor(new Type[] {instanceType});
        if (constructorInfo != null)
        {
            RaiseInstanceCloning(new InstanceCloningEventArgs(CloneInstanceMethod.Constructor, instanceType));
            return constructorInfo.Invoke(new object[] { instance });
        }

        // OK, we do not know how to deal with the type when it is not a value type;
        // so let's deal with value types first.
        if (instanceType.IsValueType)
        {
            // value type: The structure whose clone we are creating is a value type -> use "memberwise" semantics.
            RaiseInstanceCloning(new InstanceCloningEventArgs(CloneInstanceMethod.ValueType, instanceType));
            // We specify this extension method explicitly because there are multiple candidates otherwise.
            return TypeExtensionR.GetValueTypeClone(instance);
        }

        // No way to clone, so the same reference is returned and shared between store and caller.
        RaiseInstanceCloning(new InstanceCloningEventArgs(CloneInstanceMethod.None, instanceType));
        return instance;
    }

    /// <summary>
    /// Raises the <see cref="InstanceCloning">InstanceCloning</see> event.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
    protected void RaiseInstanceCloning([NotNull] InstanceCloningEventArgs eventArgs)
    {
        Contract.Requires<ArgumentNullException>(eventArgs != null, nameof(eventArgs));

        // Copied to a local so that a handler removed after the null test cannot lead to a call
        // through null.
        EventHandler<InstanceCloningEventArgs> handler = InstanceCloning;
        if (handler != null)
            handler(this, eventArgs);
    }

    [CanBeNull]
    private object GetInstance([NotNull] string instanceName)
    {
        return _instanceDictionary[instanceName];
    }


} // class DictionaryInstanceStore

} // namespace BriviNex.BaseLib.Persistence
