using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Licensing
{

/// <summary>
/// Provides the name of the caller, which the license checks match against the license's caller
/// restrictions.
/// </summary>
[ComVisible(false)]
public interface INamedCaller
{
    /// <summary>
    /// Name of the CLR type that uses the licensed component; an empty string if not known or
    /// irrelevant.
    /// </summary>
    [NotNull]
    string CallerName { get; }
}

}
