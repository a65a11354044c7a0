using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Collections.Generic.Utilities
{
    /// <summary>
    /// A reference to a value that can be replaced later, for example a value held in a collection
    /// that is known only after the element was stored.
    /// </summary>
    [ComVisible(false)]
    public class Wrapper<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Wrapper{T}"/> class with the given value.
        /// </summary>
        public Wrapper(T wrapped)
        {
            Wrapped = wrapped;
        }

        /// <summary>
        /// Gets or sets the wrapped value.
        /// </summary>
        public T Wrapped { get; set; }
    }
}
