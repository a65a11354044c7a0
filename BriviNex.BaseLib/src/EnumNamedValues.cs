using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;


namespace BriviNex.BaseLib {
    /// <summary>
    /// A class implementing <see cref="INamedValues" /> interface that simply handles all the public static fields
    /// of a type, such as the values in an enumeration.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class can be used to handle an enumeration value names.
    /// </para>
    /// </remarks>
    /// <seealso cref="INamedValues" />
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EnumNamedValues : INamedValues {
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
        private FieldInfo[] _fieldInfos;

        /// <exclude />
        [NotNull]
        private readonly object _serialize;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumNamedValues" /> class.
        /// </summary>
        /// <param name="providingType">Type of the assembly class.</param>
        public EnumNamedValues([NotNull] Type providingType) {
            Contract.Requires<ArgumentNullException>(providingType != null);

            this._serialize = new object();
            this.ProvidingType = providingType;
        }

        /// <summary>
        /// Collects either the obsolete or the non-obsolete fields, never both in one call. When
        /// several fields hold an equal value, the last one read keeps its name in the dictionary,
        /// and a null-valued field sets nullName in the same way.
        /// </summary>
        private static void RetrieveNames([NotNull] IEnumerable<FieldInfo> fieldInfos, bool obsolete,
                                          [NotNull] out Dictionary<object, string> nameDictionary, [CanBeNull] out string nullName) {
            nameDictionary = new Dictionary<object, string>();
            nullName = null;

            foreach (var fieldInfo in fieldInfos) {
                var name = fieldInfo.Name;
                // The field is static, so no instance is passed.
                var value = fieldInfo.GetValue(null);

                // Only an Obsolete attribute declared directly on the field counts, because
                // inherit is false.
                var isObsolete = fieldInfo.GetCustomAttribute<ObsoleteAttribute>(false) != null;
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
            // A null value cannot be a dictionary key, so null names live in separate fields that
            // are filled as a side effect of the dictionary getters.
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
            // Current names take precedence over obsolete names for the same value.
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

            // Looks the name up through reflection on every call rather than in the cached
            // dictionaries, so it can find obsolete fields as well.
            return this.ProvidingType.TryGetStaticFieldValue(name, out value);
        }

        // Private properties

        [NotNull]
        private Dictionary<object, string> NameDictionary {
            // All three caches are built lazily under the same lock, so concurrent first calls
            // build each one only once.
            get {
                lock (this._serialize) {
                    if (this._nameDictionary == null) {
                        RetrieveNames(this.FieldInfos, false, out this._nameDictionary, out this._nullName);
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
                        // Builds its own dictionary from the same cached field list, keeping
                        // obsolete names apart so that they are used only as a fallback.
                        RetrieveNames(this.FieldInfos, true, out this._obsoleteNameDictionary, out this._obsoleteNullName);
                    }
                    return this._obsoleteNameDictionary;
                }
            }
        }

        [NotNull]
        private IEnumerable<FieldInfo> FieldInfos {
            get {
                lock (this._serialize) {
                    if (this._fieldInfos == null) {
                        // Only public static fields are read; for an enum these are its members.
                        this._fieldInfos =
                            this.ProvidingType.GetFields(BindingFlags.Static
                                                             | BindingFlags.Public);
                    }
                    return this._fieldInfos;
                }
            }
        }
    }
}
