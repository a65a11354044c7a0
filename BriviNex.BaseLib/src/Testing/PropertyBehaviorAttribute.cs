using System;

namespace BriviNex.BaseLib.Testing
{
    /// <summary>
    /// Describes how the marked property behaves, for the testers of the unit test library.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyBehaviorAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyBehaviorAttribute"/> class.
        /// </summary>
        /// <param name="hasDefaultValue">Whether the property has a default value.</param>
        /// <param name="setValueChanges">Whether setting the property changes the value that is read back.</param>
        /// <param name="settable">Whether the property can be set.</param>
        /// <param name="emitDirection">The direction in which the property value is passed when emitted.</param>
        /// <param name="serializable">Whether the property is serialized.</param>
        /// <param name="isPreserveValue">Whether the property preserves the value it is set to.</param>
        public PropertyBehaviorAttribute(
            bool hasDefaultValue = false,
            bool setValueChanges = false,
            bool settable = false,
            EmitDirection emitDirection = EmitDirection.In,
            bool serializable = false,
            bool isPreserveValue = false)
        {
            HasDefaultValue = hasDefaultValue;
            SetValueChanges = setValueChanges;
            Settable = settable;
            EmitDirection = emitDirection;
            Serializable = serializable;
            IsPreserveValue = isPreserveValue;
        }

        /// <summary>
        /// Gets whether the property has a default value.
        /// </summary>
        public bool HasDefaultValue { get; private set; }

        /// <summary>
        /// Gets whether setting the property changes the value that is read back.
        /// </summary>
        public bool SetValueChanges { get; private set; }

        /// <summary>
        /// Gets whether the property can be set.
        /// </summary>
        public bool Settable { get; private set; }

        /// <summary>
        /// Gets the direction in which the property value is passed when emitted.
        /// </summary>
        public EmitDirection EmitDirection { get; private set; }

        /// <summary>
        /// Gets whether the property is serialized.
        /// </summary>
        public bool Serializable { get; private set; }

        /// <summary>
        /// Gets whether the property preserves the value it is set to.
        /// </summary>
        public bool IsPreserveValue { get; private set; }
    }
}
