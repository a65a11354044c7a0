using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;


namespace BriviNex.BaseLib
{
/// <summary>
/// Various extension methods for the <see cref="INamedValues"/> interface.
/// </summary>
[ComVisible(false)]
public static class INamedValuesExtension
{

    /// <summary>
    /// Finds a value of specified name.
    /// </summary>
    /// <typeparam name="T">Type of expected result.</typeparam>
    /// <param name="namedValues">Named value provider.</param>
    /// <param name="name">Value name.</param>
    /// <param name="value">If the value is found, contains the value that was found.</param>
    /// <returns><c>true</c> if the value was found and its type is compatible with <typeparamref name="T"/>; otherwise <c>false</c>.</returns>
    [PublicAPI]
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static bool FindValue<T>([NotNull] this INamedValues namedValues, [NotNull] string name, [CanBeNull] out T value)
        where T : class
    {
        Contract.Requires<ArgumentNullException>(namedValues != null, nameof(namedValues));
        Contract.Requires<ArgumentNullException>(name != null, nameof(name));

        object rawValue;
        // Not found: value is set to default(T), which is null because T is a class.
        if (!namedValues.FindValue(name, out rawValue))
        {
            value = default(T);
            return false;
        }
        // A value found but not of type T, or a stored null, gives false with value null, so false
        // does not prove that the name is absent.
        value = rawValue as T;
        return value != null;
    }

}

} // namespace BriviNex.BaseLib
