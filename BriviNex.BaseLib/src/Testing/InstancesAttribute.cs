using System;

namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// Names the type that provides sample instances of the marked type for testing.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class InstancesAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstancesAttribute"/> class.
        /// </summary>
        /// <param name="instancesTypeName">The assembly-qualified name of the type that provides the instances.</param>
        public InstancesAttribute(string instancesTypeName)
        {
            InstancesTypeName = instancesTypeName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstancesAttribute"/> class.
        /// </summary>
        /// <param name="instancesType">The type that provides the instances.</param>
        public InstancesAttribute(Type instancesType)
            : this(instancesType.AssemblyQualifiedName)
        {
        }

        /// <summary>
        /// Gets the assembly-qualified name of the type that provides the instances.
        /// </summary>
        public string InstancesTypeName { get; private set; }
    }
}
