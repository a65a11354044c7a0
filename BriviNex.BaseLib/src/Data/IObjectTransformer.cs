using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Data
{
    /// <summary>
    /// An interface for converting an object to different forms, and with back-transform.
    /// </summary>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IObjectTransformer
    {
        /// <summary>
        /// Converts back the transformed object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [NotNull]
        object TransformBackObject([NotNull] object obj);

        /// <summary>
        /// Converts (transforms) the object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        [NotNull]
        object TransformObject([NotNull] object obj);

        /// <summary>
        /// Converts back (transforms) the object's type.
        /// </summary>
        [NotNull]
        Type TransformBackType([NotNull] Type type);

        /// <summary>
        /// Converts (transforms) the object's type.
        /// </summary>
        [NotNull]
        Type TransformType([NotNull] Type type);
    }
}
