using System;

namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// Names the type that provides sample instances of the marked type for testing.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class InstancesTypeAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstancesTypeAttribute"/> class.
        /// </summary>
        /// <param name="instancesType">The type that provides the instances.</param>
        public InstancesTypeAttribute(Type instancesType)
        {
            InstancesType = instancesType;
        }

        /// <summary>
        /// Gets the type that provides the instances.
        /// </summary>
        public Type InstancesType { get; private set; }
    }
}
