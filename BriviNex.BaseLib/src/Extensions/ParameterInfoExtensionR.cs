using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Reflection;

namespace BriviNex.BaseLib.Extensions
{
    /// <summary>
    /// Class to extend types <see cref="System.Reflection.ParameterInfo"/>.
    /// </summary>
    /// <remarks>
    /// This is an extension class that extends the <b>ParameterInfo</b> type with new methods.
    /// Although the methods look like being defined in the <b>ParameterInfo</b> type, in the class metadata
    /// they are physically defined in this class.
    /// <para>
    /// To utilize the extended methods, you need to add a C# <c>using BriviNex.BaseLib.Extensions;</c> statement at the top of the source file.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class ParameterInfoExtensionR
    {
        /// <summary>
        /// Joins each parameter as text, separated by ", " and wrapped in parentheses. A null array
        /// gives "" with no parentheses, while an empty array gives "()". When asExtension is true,
        /// the first parameter is skipped because it is the implicit "this" argument. For example,
        /// (this string s, int n) gives "(int n)".
        /// </summary>
        [NotNull]
        [LocalizationRequired(false)]
        public static string GetParametersString([CanBeNull] this ParameterInfo[] parameters, bool withDelegateParameters,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo, bool asExtension)
        {
            // Every element must be non-null, because each one is formatted without a null check.
            Contract.Requires((parameters == null) || Contract.ForAll(parameters, info => info != null));

            var isImplicit = asExtension;
            var result = "";
            if (parameters != null)
            {
                // Loop through all parameters
                foreach (var parameterInfo in parameters)
                {
                    // This flag is true only on the first pass, so at most one parameter is
                    // skipped.
                    if (isImplicit)
                        isImplicit = false;
                    else
                    {
                        var s = parameterInfo.GetParameterString(withDelegateParameters, typeNameFormatInfo);
                        if (result.Length == 0)
                            result = s;
                        else
                            result = result + ", " + s;
                    }
                }
                // Parentheses are added even when every parameter was skipped, so an extension
                // method with no other parameters gives "()".
                result = "(" + result + ")";
            }
            return result;
        }

        /// <summary>
        /// Formats one parameter through parameterFormat, where {0} is the type name, {1} is the
        /// parameter name and {2} is the modifier ("ref ", "out " or ""). isIn is cleared only for
        /// out parameters. isOut is set for both ref and out parameters.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "4#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        [LocalizationRequired(false)]
        public static string GetParameterString(
            [NotNull] this ParameterInfo parameterInfo,
            bool withDelegateParameters,
            [NotNull][LocalizationRequired(true)] string parameterFormat,
            out bool isIn, out bool isOut,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            if (parameterInfo == null)
                throw new ArgumentNullException(nameof(parameterInfo));
            if (parameterFormat == null)
                throw new ArgumentNullException(nameof(parameterFormat));

            isIn = true;
            isOut = false;
            var modifier = "";
            var typeName = TypeExtensionR.TypeToString(parameterInfo.ParameterType, "", withDelegateParameters, typeNameFormatInfo);
            // By-ref types print with a trailing "&", for example "Int32&". The ampersand is cut
            // off and "ref " is used instead.
            if (typeName.EndsWith("&", StringComparison.Ordinal))
            {
                // This is a typeName of a "ref" parameter. Remove ampersand ("&")
                typeName = typeName.Substring(0, typeName.Length - 1);
                modifier = "ref ";
                isOut = true;
            }
            // This check runs after the by-ref check, so an out parameter, which is also by-ref,
            // ends up with "out " and isIn false.
            if (parameterInfo.IsOut)
            {
                modifier = "out ";
                isIn = false;
                isOut = true;
            }
            return string.Format(CultureInfo.CurrentCulture, parameterFormat,
                typeName, parameterInfo.Name, modifier);
        }

        /// <summary>
        /// Uses the format "{2}{0} {1}". For example, an out int named n gives "out Int32 n".
        /// </summary>
        [LocalizationRequired(false)]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        [NotNull]
        public static string GetParameterString(
            [NotNull] this ParameterInfo parameterInfo,
            bool withDelegateParameters,
            out bool isIn, out bool isOut,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            if (parameterInfo == null)
                throw new ArgumentNullException(nameof(parameterInfo));

            var result = GetParameterString(parameterInfo, withDelegateParameters, "{2}{0} {1}", out isIn, out isOut, typeNameFormatInfo);
            return result;
        }

        /// <summary>
        /// Uses the same format but throws away the in/out flags.
        /// </summary>
        [LocalizationRequired(false)]
        [NotNull]
        public static string GetParameterString(
            [NotNull] this ParameterInfo parameterInfo,
            bool withDelegateParameters,
            [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
        {
            if (parameterInfo == null)
                throw new ArgumentNullException(nameof(parameterInfo));

            bool isIn, isOut;
            var result = parameterInfo.GetParameterString(withDelegateParameters, out isIn, out isOut, typeNameFormatInfo);
            return result;
        }

        /// <summary>
        /// Get types of parameters specified in a <see cref="System.Reflection.ParameterInfo"/> array.
        /// </summary>
        /// <param name="parameters">
        /// An array of <see cref="System.Reflection.ParameterInfo"/> that describes the parameters of a method.
        /// You get this array through the <see cref="M:System.Reflection.MethodBase.GetParameters"/> method (for methods)
        /// or through the <see cref="M:System.Type.GetMethod(string)"/> and then <see cref="M:System.Reflection.MethodInfo.GetParameters()"/>
        /// methods (for delegates).
        /// </param>
        /// <returns>
        /// An array of <see cref="System.Type"/> items representing the types of the individual parameters.
        /// <para>
        /// If the <paramref name="parameters"/> argument is <c>null</c>, the <c>null</c> value is returned.
        /// </para>
        /// </returns>
        [CanBeNull]
        public static Type[] GetParameterTypes([CanBeNull] ParameterInfo[] parameters)
        {
            // A null array gives null. Each element must be non-null.
            if (parameters == null)
                return null;

            var result = new Type[parameters.Length];
            for (var i = 0; i < parameters.Length; i++)
            {
                result[i] = parameters[i].ParameterType;
            }
            return result;
        }
    }
}
