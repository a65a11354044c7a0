using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Persistence
{
    /// <summary>
    /// How is (deep) cloning of during the process of saving and loading of object instances.
    /// </summary>
    [ComVisible(false)]
    public enum CloneInstanceMethod
    {
        /// <summary>
        /// No cloning.
        /// </summary>
        None, // = 0

        /// <summary>
        /// Full cloning, using ICloneable.
        /// </summary>
        Cloneable, // = 1

        /// <summary>
        /// Partial cloning, using a copy constructor.
        /// </summary>
        Constructor, // = 2

        /// <summary>
        /// Full cloning by default (memberwise copying) for value types.
        /// </summary>
        ValueType, // = 3
    }
}
