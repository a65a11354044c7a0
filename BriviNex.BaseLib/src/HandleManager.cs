using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Allocates integer handles for objects and gives the object of a handle back.
    /// </summary>
    /// <remarks>
    /// Handles are the offset plus 1 to 0x0FFFFFFF, so that a handle manager created with an offset
    /// stays within the range [offset, offset + 0x0FFFFFFF], and handles of managers whose ranges
    /// do not overlap are distinct. Handles are handed out in increasing order and, after the last
    /// one, again from the first one that is free; a handle is never 0 unless the offset makes it so.
    /// The members are thread-safe.
    /// </remarks>
    [ComVisible(false)]
    public class HandleManager<T>
    {
        /// <summary>
        /// The number of distinct handles.
        /// </summary>
        private const int Capacity = 0x0FFFFFFF;

        private readonly int _offset;

        private readonly Dictionary<int, T> _objects = new Dictionary<int, T>();

        /// <summary>
        /// The last handle number (1 to <see cref="Capacity"/>) allocated.
        /// </summary>
        private int _lastNumber;

        /// <summary>
        /// Initializes a new instance that allocates handles from 1.
        /// </summary>
        public HandleManager()
            : this(0)
        {
        }

        /// <summary>
        /// Initializes a new instance that allocates handles from the offset plus 1.
        /// </summary>
        public HandleManager(int offset)
        {
            _offset = offset;
        }

        /// <summary>
        /// Allocates a new handle for the object.
        /// </summary>
        /// <exception cref="InvalidOperationException">All handles are in use.</exception>
        public int AllocateHandle(T obj)
        {
            lock (_objects)
            {
                if (_objects.Count >= Capacity)
                    throw new InvalidOperationException("No free handle is left in the handle manager.");
                int handle;
                do
                {
                    _lastNumber = (_lastNumber >= Capacity) ? 1 : _lastNumber + 1;
                    handle = unchecked(_offset + _lastNumber);
                }
                while (_objects.ContainsKey(handle));
                _objects.Add(handle, obj);
                return handle;
            }
        }

        /// <summary>
        /// Frees all handles.
        /// </summary>
        public void FreeAllHandles()
        {
            lock (_objects)
                _objects.Clear();
        }

        /// <summary>
        /// Frees a handle that is allocated.
        /// </summary>
        /// <exception cref="ArgumentException">The handle is not allocated.</exception>
        public void FreeExistingHandle(int handle)
        {
            if (!FreeHandle(handle))
                throw UnknownHandle(handle);
        }

        /// <summary>
        /// Frees the handle.
        /// </summary>
        /// <returns><c>true</c> when the handle was allocated.</returns>
        public bool FreeHandle(int handle)
        {
            lock (_objects)
                return _objects.Remove(handle);
        }

        /// <summary>
        /// Gets the object that the handle was allocated for.
        /// </summary>
        /// <exception cref="ArgumentException">The handle is not allocated.</exception>
        public T GetObject(int handle)
        {
            lock (_objects)
            {
                T obj;
                if (!_objects.TryGetValue(handle, out obj))
                    throw UnknownHandle(handle);
                return obj;
            }
        }

        /// <summary>
        /// Determines whether the handle is allocated.
        /// </summary>
        public bool IsKnownHandle(int handle)
        {
            lock (_objects)
                return _objects.ContainsKey(handle);
        }

        private static ArgumentException UnknownHandle(int handle)
        {
            return new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "The handle {0} is not allocated.", handle), nameof(handle));
        }
    }
}
