using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Licensing
{

/// <summary>
/// A licensing component: it is started and stopped, and holds the license it has activated.
/// </summary>
[ComVisible(false)]
public interface ILicensing
{
    /// <summary>
    /// Obtains the license, if one has been activated.
    /// </summary>
    [CanBeNull]
    License License { get; }

    /// <summary>
    /// Starts licensing.
    /// </summary>
    void Start();

    /// <summary>
    /// Stops licensing.
    /// </summary>
    void Stop();
}

}
