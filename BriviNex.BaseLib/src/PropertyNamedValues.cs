using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;


namespace BriviNex.BaseLib {
    /// <summary>
    /// A class implementing <see cref="INamedValues" /> interface that simply handles all the public static properties
    /// in an assembly class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class can be used to handle value names provided by static properties.
    /// </para>
    /// </remarks>
    /// <seealso cref="INamedValues" />
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PropertyNamedValues : INamedValues {
        /// <exclude />
        [CanBeNull]
        private Dictionary<object, string> _nameDictionary;

        /// <exclude />
        [CanBeNull]
        private string _nullName;

        /// <exclude />
        [CanBeNull]
        private Dictionary<object, string> _obsoleteNameDictionary;

        /// <exclude />
        [CanBeNull]
        private string _obsoleteNullName;

        /// <exclude />
        [CanBeNull]
        private PropertyInfo[] _propertyInfos;

        /// <exclude />
        [NotNull]
        private readonly object _serialize;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyNamedValues" /> class.
        /// </summary>
        /// <param name="providingType">Type of the assembly class.</param>
        public PropertyNamedValues([NotNull] Type providingType) {
            Contract.Requires<ArgumentNullException>(providingType != null);

            this._serialize = new object();
            this.ProvidingType = providingType;
        }

        /// <summary>
        /// Each call collects either the obsolete or the non-obsolete properties. When several
        /// properties return equal values, the last one read wins. Every property getter runs once
        /// here, even for the set that is then skipped.
        /// </summary>
        private static void RetrieveNames([NotNull] IEnumerable<PropertyInfo> propertyInfos, bool obsolete,
                                          [NotNull] out Dictionary<object, string> nameDictionary, [CanBeNull] out string nullName) {
            nameDictionary = new Dictionary<object, string>();
            nullName = null;

            foreach (var propertyInfo in propertyInfos) {
                var name = propertyInfo.Name;
                // The property is static and takes no index, so both arguments are null.
                var value = propertyInfo.GetValue(null, null);

                // The Obsolete attribute must be declared on the property itself, because inherit
                // is false.
                var isObsolete = propertyInfo.GetCustomAttribute<ObsoleteAttribute>(false) != null;
                if (isObsolete != obsolete) {
                    continue;
                }

                if (value == null) {
                    nullName = name;
                } else {
                    nameDictionary[value] = name;
                }
            }
        }
        #region Public properties

        /// <summary>
        /// Assembly class type using instances of this class to provide class names, in their constructor parameters.
        /// </summary>
        /// <value>
        /// Type of the assembly class.
        /// </value>
        [NotNull]
        public Type ProvidingType { get; private set; }

        /// <summary>
        /// The names (as opposed to the values) of readable values.
        /// </summary>
        /// <value>
        /// The value names.
        /// </value>
        /// <remarks>
        /// This can be used e.g. for binding in Visual Studio designer using <c>System.ComponentModel.StandardValuesEditor</c>.
        /// </remarks>
        [NotNull]
        public IReadOnlyList<string> Names {
            get {
                // The list is a snapshot copy, so it does not change if the dictionary changes. It
                // holds only non-obsolete names whose values are not null, because the null name
                // is kept in a separate field.
                return this.NameDictionary.Values.ToList().AsReadOnly();
            }
        }

        #endregion Public properties

        /// <summary>
        /// Finds a name for value.
        /// </summary>
        /// <returns>
        /// <c>true</c> if a name was found;
        /// otherwise <c>false</c>.
        /// </returns>
        /// <param name="value">
        /// The value whose name is to be found.
        /// </param>
        /// <param name="name">
        /// Where the name will be placed if the call is successful.
        /// </param>
        public bool FindName(object value, out string name) {
            name = null;
            // A null value cannot be a dictionary key, so the null names are read from the fields
            // that the dictionary getters fill as a side effect.
            if (value == null) {
                // Accessing the dictionaries makes sure that the null names have been retrieved.
                if ((this.NameDictionary != null) && (this._nullName != null)) {
                    name = this._nullName;
                    return true;
                }
                if ((this.ObsoleteNameDictionary != null) && (this._obsoleteNullName != null)) {
                    name = this._obsoleteNullName;
                    return true;
                }
                return false;
            }
            // A non-obsolete name is preferred over an obsolete name for the same value.
            if (this.NameDictionary.TryGetValue(value, out name)) {
                return true;
            }
            if (this.ObsoleteNameDictionary.TryGetValue(value, out name)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds a value by its name.
        /// </summary>
        /// <returns>
        /// <c>true</c> if a value was found;
        /// otherwise <c>false</c>.
        /// </returns>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="value">
        /// Where the value will be placed if the call is successful.
        /// </param>
        public bool FindValue(string name, out object value) {
            Contract.Requires<ArgumentNullException>(name != null);

            // The lookup goes through reflection on every call and does not use the cached
            // dictionaries.
            return this.ProvidingType.TryGetStaticPropertyValue(name, out value);
        }

        // Private properties

        [NotNull]
        private Dictionary<object, string> NameDictionary {
            get {
                // Lazy initialisation takes place under a single shared lock, so the property
                // getters run only once per cache.
                lock (this._serialize) {
                    if (this._nameDictionary == null) {
                        RetrieveNames(this.PropertyInfos, false, out this._nameDictionary, out this._nullName);
                    }
                    return this._nameDictionary;
                }
            }
        }

        [NotNull]
        private Dictionary<object, string> ObsoleteNameDictionary {
            get {
                lock (this._serialize) {
                    if (this._obsoleteNameDictionary == null) {
                        RetrieveNames(this.PropertyInfos, true, out this._obsoleteNameDictionary, out this._obsoleteNullName);
                    }
                    return this._obsoleteNameDictionary;
                }
            }
        }

        [NotNull]
        private IEnumerable<PropertyInfo> PropertyInfos {
            get {
                lock (this._serialize) {
                    if (this._propertyInfos == null) {
                        // Only public static properties are considered; instance properties are
                        // ignored.
                        this._propertyInfos =
                            this.ProvidingType.GetProperties(BindingFlags.Static
                                                                 | BindingFlags.Public);
                    }
                    return this._propertyInfos;
                }
            }
        }
    }
}
