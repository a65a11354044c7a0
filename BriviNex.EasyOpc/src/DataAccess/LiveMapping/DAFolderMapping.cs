using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// DA folder mapping.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The class does not override the <c>Equals</c> and <c>GetHashCode</c> methods at this time.
    /// As they are specified by the <see cref="AbstractMapping"/> base class,
    /// the decision not to override them is binding for all derived classes.
    /// </para>
    /// </remarks>

    [ComVisible(false)]
    public abstract class DAFolderMapping : AbstractMapping
    {
#region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent">Mapping or mapping source which is the parent for this mapping.</param>

        protected DAFolderMapping([CanBeNull] AbstractMapping parent)
            : base(parent)
        {
        }

#endregion
    }
}
