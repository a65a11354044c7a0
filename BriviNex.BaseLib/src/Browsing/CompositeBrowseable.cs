using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// Browseable that stitches multiple browseables according to a parameter they support, such as type of parent node.
/// </summary>
/// <include file='Remarks/Browsing.CompositeBrowseable.xml' path='//Remarks'/>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
public class CompositeBrowseable : MultiBrowseable
{
    /// <summary>
    /// Determines if the association should be associated with the type of the parent node.
    /// </summary>
    /// <param name="parentType">
    /// Type of the parent node the browseable is requested for.
    /// </param>
    /// <param name="typeToTest">
    /// The association type being tested.
    /// </param>
    /// <returns>
    /// The booleaan value determining whether the association should be associated with the type of parent node.
    /// </returns>
    private static bool ShouldAssociateParentType([NotNull] Type parentType, [NotNull] Type typeToTest)
    {
        // If the requested type is same as the type to test or if it inherits, then we are associated
        if (parentType.IsSameOrSubclassOf(typeToTest))
        {
            // Covers an exact match and a parent type that derives from the registered class.
            return true;
        }

        // Test for interface or base type in the case that the requested type is a base type or interface
        if (typeToTest.IsAssignableFrom(parentType))
        {
            // Needed for registered interfaces, which a subclass test does not match; e.g. a key
            // of IList matches a parent of type List<int>.
            return true;
        }

        return false;
    }

    /// <summary>
    /// A dictionary that associates types with sets of browseables.
    /// </summary>
    [NotNull]
    private readonly Dictionary<Type, ISet<IBrowseable>> _associations = [];

    /// <summary>
    /// Gets a dictionary that associates types with sets of browseables.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    [NotNull]
    public Dictionary<Type, ISet<IBrowseable>> Associations
    {
        get { return _associations; }
    }

    /// <summary>
    /// On a false return, browseables is null and must not be used.
    /// </summary>
    private bool FindAssociation([NotNull] Type parentType, [CanBeNull] out ISet<IBrowseable>? browseables)
    {
        return Associations.TryGetValueWithContract(parentType, out browseables);
    }

    /// <summary>
    /// Registers a type-to-browseable association.
    /// </summary>
    /// <param name="parentType">
    /// The parent type.
    /// </param>
    /// <param name="browseable">
    /// Browseable to associate with the parent type.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="parentType"/> is <see langword="null"/> (<c>Nothing</c> in Visual Basic).</para>
    /// <para>-or-</para>
    /// <para><paramref name="browseable"/> is <see langword="null"/> (<c>Nothing</c> in Visual Basic).</para>
    /// </exception>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public void AddAssociation([NotNull] Type parentType, [NotNull] IBrowseable browseable)
    {
        Requires.NotNull(parentType);
        Requires.NotNull(browseable);

        // Find existing set
        ISet<IBrowseable>? browseables;
        // The first registration for a type creates its set; later ones reuse it.
        if (!FindAssociation(parentType, out browseables))
        {
            // No set: create a new one and insert it into the dictionary with the type as the key
            browseables = new HashSet<IBrowseable>();
            Associations.Add(parentType, browseables);
        }
        // Because the set is a HashSet, adding the same browseable twice for one type has no
        // effect.
        browseables.Add(browseable);
    }

    /// <summary>
    /// Gets a sequence of browseables that are associated with the type of parent node.
    /// </summary>
    /// <param name="parentNode">
    /// The parent node the browseable is requested for.
    /// </param>
    /// <returns>
    /// The browseables.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    protected override IEnumerable<IBrowseable> GetBrowseablesForParentNode(object parentNode)
    {
        Requires.NotNull(parentNode);

        IEnumerable<KeyValuePair<Type, ISet<IBrowseable>>> matchingAssociations;
        {
            // The runtime type of the node is used, not a declared type, so a node is matched by
            // every registered base class and interface it has.
            var parentType = parentNode.GetType();
            // Get all the associations that their keys are in parentType's inheritance chain
            matchingAssociations = Associations
                .Where(association => ShouldAssociateParentType(parentType, association.Key));
        }

        // Apply union to all list-of-browseables sets in the dictionary; there may be some overlaps; remove them
        IEnumerable<IBrowseable> result =
            matchingAssociations
                .Aggregate(
                    (IEnumerable<IBrowseable>)new List<IBrowseable>(),
                    (current, association) => current.Union(association.Value)
                    );
        return result;
    }
}
