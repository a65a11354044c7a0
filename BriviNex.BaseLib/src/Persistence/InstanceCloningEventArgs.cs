using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;


namespace BriviNex.BaseLib.Persistence
{

/// <summary>
/// <see cref="EventArgs"/> for the <see cref="DictionaryInstanceStore.InstanceCloning">DictionaryInstanceStore.InstanceCloning</see>
/// event.
/// </summary>
[ComVisible(false)]
public class InstanceCloningEventArgs : EventArgs
{

    /// <summary>
    /// Initializes a new instance of the <see cref="InstanceCloningEventArgs"/> class.
    /// </summary>
    /// <param name="method">Method of cloning.</param>
    /// <param name="instanceType">Type of an instance that is being cloned.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods"), PublicAPI]
    public InstanceCloningEventArgs(CloneInstanceMethod method, [NotNull] Type instanceType)
    {
        Contract.Requires<ArgumentNullException>(instanceType != null, "instanceType");

        // Both values are set only here; the private setters keep them unchanged after
        // construction.
        Method = method;
        InstanceType = instanceType;
    }

    /// <summary>
    /// Method of cloning.
    /// </summary>
    [PublicAPI]
    public CloneInstanceMethod Method { get; private set; }

    /// <summary>
    /// Type of an instance that is being cloned.
    /// </summary>
    [PublicAPI, NotNull]
    public Type InstanceType { get; private set; }

} // class InstanceCloningEventArgs

} // namespace BriviNex.BaseLib.Persistence
