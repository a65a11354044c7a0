using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Utilities;

namespace BriviNex.BaseLib.Browsing.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="IBrowseable"/>.
    /// </summary>
    [ComVisible(false)]
    public static class BrowseableExtension
    {
        /// <summary>
        /// Returns a browseable that browses as <paramref name="browseable"/> and, beneath
        /// <paramref name="parentNode"/>, also as <paramref name="extension"/>.
        /// </summary>
        [NotNull]
        public static IBrowseable Extend([NotNull] this IBrowseable browseable, [NotNull] object parentNode,
            [NotNull] IBrowseable extension)
        {
            var result = new ExtensionBrowseable(browseable);
            result.AddExtension(parentNode, extension);
            return result;
        }

        /// <summary>
        /// Returns a browseable that browses as <paramref name="browseable"/>, but only beneath
        /// <paramref name="rootNode"/> and the nodes found under it.
        /// </summary>
        [NotNull]
        public static IBrowseable Root([NotNull] this IBrowseable browseable, [NotNull] object rootNode)
        {
            return new RootedBrowseable(browseable, EnumerableUtilities.One(rootNode));
        }
    }
}
