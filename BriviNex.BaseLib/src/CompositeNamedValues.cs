using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;


namespace BriviNex.BaseLib
{

/// <summary>
/// Component that allows to combine multiple named value providers under one roof,
/// in a design-mode friendly way.
/// </summary>
/// <remarks>
/// <para>
/// This class can be used external or as a design-time connector.
/// </para>
/// </remarks>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class CompositeNamedValues : INamedValues
{

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositeNamedValues"/> class.
    /// </summary>
    [PublicAPI]
    public CompositeNamedValues() : this(new Dictionary<string, INamedValues>())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CompositeNamedValues"/> class.
    /// </summary>
    [PublicAPI]
    public CompositeNamedValues([NotNull] Dictionary<string, INamedValues> nameProviderDictionary)
    {
        Contract.Requires<ArgumentNullException>(nameProviderDictionary != null, nameof(nameProviderDictionary));

        // Stored by reference, not copied, so later changes to the caller's dictionary change
        // which providers are searched.
        NameProviderDictionary = nameProviderDictionary;
    }

    /// <summary>
    /// Collection of name providers; maps name qualifiers to name providers.
    /// </summary>
    [PublicAPI, NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
    public Dictionary<string, INamedValues> NameProviderDictionary { get; private set; }

    #region INamedValues Members

    /// <summary>
    /// Finds a name given the associated value.
    /// </summary>
    /// <param name="value">Value to associate with the name.</param>
    /// <param name="name">If the name is found, contains the name that was found.</param>
    /// <returns><c>true</c> if the name was found; otherwise <c>false</c>.</returns>
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
    public bool FindName(object value, out string name)
    {
        bool found = false;
        string localName = null;
        string qualifiedName = null;

        // pass 1 - find qualified name
        foreach (KeyValuePair<string, INamedValues> pair in NameProviderDictionary)
        {
            var namedValues = pair.Value;
            // Takes the first provider in dictionary enumeration order that knows the value; key
            // "Io" with local name "Speed" gives "Io.Speed".
            if (namedValues.FindName(value, out localName))
            {
                qualifiedName = String.Format(CultureInfo.InvariantCulture, "{0}.{1}", pair.Key, localName);
                found = true;
                break;
            }
        }
        if (!found)
        {
            name = null;
            return false;
        }

        // pass 2 - unqualify the name: is it safe to do so?
        object foundValue;
        // The short name is used only when looking it up across all providers yields exactly one
        // match equal to this value; a name held by several providers counts as not found, so the
        // qualified form is kept.
        if (FindValue(localName, out foundValue) && ObjectUtilities.VirtualEquals(foundValue, value))
        {
            name = localName;
            return true;
        }

        // unqualification was not possible, use qualified name
        name = qualifiedName;
        return true;
    }

    /// <summary>
    /// Finds a named value.
    /// </summary>
    /// <param name="name">Name of the item to find the value for.</param>
    /// <param name="value">If the name was found, contains the associated value that was found.</param>
    /// <returns><c>true</c> if the name was found; otherwise <c>false</c>.</returns>
    [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
    public bool FindValue(string name, out object value)
    {
        Contract.Requires<ArgumentNullException>(name != null, nameof(name));

        IEnumerable<INamedValues> nameProviders;

        // Splits at the last dot, so "A.B.C" means qualifier "A.B" and name "C"; qualifiers may
        // contain dots, local names here cannot.
        int index = name.LastIndexOf('.');
        if (index == -1)
        {
            // No qualification at all
            nameProviders = NameProviderDictionary.Values;
        }
        else
        {
            // There is a qualification
            string qualification = name.Substring(0, index);
            INamedValues namedValues;
            if (!NameProviderDictionary.TryGetValue(qualification, out namedValues))
            {
                // An unknown qualifier does not fall back to searching the other providers.
                value = null;
                return false;
            }
            name = name.Substring(index + 1);
            nameProviders = new[] {namedValues};
        }

        value = null;
        bool found = false;
        foreach (INamedValues namedValues in nameProviders)
        {
            object currentValue;
            if (namedValues.FindValue(name, out currentValue))
            {
                // A name found in more than one provider counts as not found, even when the values
                // are equal.
                if (found)
                    return false;  // ambiguity discovered
                value = currentValue;
                found = true;
            }
        }
        return found;
    }

    #endregion INamedValues Members

} // class CompositeNamedValues

} // namespace BriviNex.BaseLib
