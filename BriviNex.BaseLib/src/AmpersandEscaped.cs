using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Diagnostics.Contracts;
using System.Text;

using BriviNex.BaseLib.Text.Extensions;
using BriviNex.BaseLib.Utilities;

using JetBrains.Annotations;

namespace BriviNex.BaseLib
{

#region Public enums and types

/// -------------------------------------------------------------------------------------------------------------------
/// <summary>
/// Static class providing methods for handling escape sequences for escaping a character by an ampersand character (&amp;).
/// </summary>
/// -------------------------------------------------------------------------------------------------------------------
/// <threadsafety static="true" instance="false"/>
/// -------------------------------------------------------------------------------------------------------------------
[ComVisible(false)]
public static class AmpersandEscaped
{
    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// The ampersand character (&amp;) used for escaping.
    /// </summary>
    /// <value>
    /// The ampersand character.
    /// </value>
    /// -------------------------------------------------------------------------------------------------------------------
    public const char EscapeCharacter = '&';

    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Returns the content of the specified input with escape sequences unescaped, and placed into
    /// two specified output string variables until a terminating condition has been satisfied.
    /// </summary>
    /// <param name="input">
    /// The input string to be parsed and unescaped.
    /// </param>
    /// <param name="terminate">
    /// Method that determines when to perform terminating activity: to stop parsing and place the resulting
    /// content to <paramref name="output"/>, and place unparsed remainder to <paramref name="remainder"/>.
    /// </param>
    /// <param name="output">
    /// The string to receive the result content.
    /// </param>
    /// <param name="remainder">
    /// The string to receive the unparsed remainder.
    /// </param>
    /// <remarks>
    /// Parsing terminates when an occurrence of an unescaped separator character is encountered, or when the
    /// end of the input string is reached.
    /// </remarks>
    /// -------------------------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
    [System.Diagnostics.Contracts.Pure]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [JetBrains.Annotations.Pure]
    public static void ParseAndUnescapeUntil([NotNull] string input, [NotNull] Predicate<string> terminate,
        [NotNull] out string output, [NotNull] out string remainder)
    {
        Contract.Requires<ArgumentNullException>(input != null);
        Contract.Requires<ArgumentNullException>(terminate != null);

        StringBuilder outputStringBuilder = new StringBuilder();

        // Prepare the current string
        StringBuilder current = new StringBuilder(input);

        // The whole remaining text is passed to the predicate on every step, so a separator check
        // sees an unescaped character at position 0 only; an escaped separator never reaches the
        // predicate at the front because its ampersand is consumed with it in one pass.
        while (!current.IsEmpty() && !terminate(current.ToString()))
        {
            // We already checked for an empty string
            // ReSharper disable once PossibleNullReferenceException
            char currentChar = current[0];

            // If it is an escape character...
            if (currentChar == EscapeCharacter)
            {
                // ...remove it
                current.Remove(0, 1);

                // Safety
                if (current.IsEmpty())
                    break;

                // Take the escaped character
                currentChar = current[0];
            }

            outputStringBuilder.Append(currentChar);
            // Each iteration consumes one input character, or two for an escape, so the loop
            // always ends; removing from the front of a StringBuilder costs time proportional to
            // its length on every step.
            current.Remove(0, 1);
        }
        // On an empty input both results are empty strings and the predicate is never called.
        output = outputStringBuilder.ToString();
        remainder = current.ToString();
    }

    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Returns the specified string with the specified character replaced by an amersand-escaped character.
    /// </summary>
    /// <param name="charToEscape">
    /// The character to escape by an ampersand &amp;.
    /// </param>
    /// <param name="value">
    /// The input string that may contain a characters to escape.
    /// </param>
    /// <returns>
    /// Content of <paramref name="value"/> in which each occurrence of <paramref name="charToEscape"/> is replaced by
    /// an amersand-escaped <paramref name="charToEscape"/>.
    /// </returns>
    /// -------------------------------------------------------------------------------------------------------------------
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [System.Diagnostics.Contracts.Pure]
    [NotNull]
    [JetBrains.Annotations.Pure]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static string ReplaceByEscapeSequence(char charToEscape, [NotNull] string value)
    {
        Contract.Requires<ArgumentNullException>(value != null);

        // Only the given character is escaped; an ampersand already in the value is left as is, so
        // escaping a value that contains "&" with any other character cannot be reversed exactly
        // by ParseAndUnescapeUntil.
        string result = value.Replace(StringUtilities.FromChar(charToEscape), StringUtilities.FromChar(EscapeCharacter) + StringUtilities.FromChar(charToEscape));
        return result;
    }

    /// -------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Returns the specified string with the specified character replaced by an amersand-escaped character.
    /// </summary>
    /// <param name="charsToEscape">
    /// The character to escape by an ampersand &amp;.
    /// </param>
    /// <param name="value">
    /// The input string that may contain a characters to escape.
    /// </param>
    /// <returns>
    /// Content of <paramref name="value"/> in which each occurrence of <paramref name="charsToEscape"/> is replaced by
    /// an amersand-escaped <paramref name="charsToEscape"/>.
    /// </returns>
    /// -------------------------------------------------------------------------------------------------------------------
    [NotNull]
    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static string ReplaceByEscapeSequence([NotNull] string charsToEscape, [NotNull] string value)
    {
        Contract.Requires<ArgumentNullException>(charsToEscape != null);
        Contract.Requires<ArgumentNullException>(value != null);


        // Duplicate characters in charsToEscape collapse in the set, so each is escaped once.
        HashSet<char> charSet = new HashSet<char>(charsToEscape);
        // The ampersand must be doubled before any other replacement, otherwise the ampersands
        // just inserted for other characters would be doubled again: ";" would become "&&;"
        // instead of "&;".
        bool specialCase = charSet.Remove(EscapeCharacter);
        if (specialCase)
            value = value.Replace(StringUtilities.FromChar(EscapeCharacter), StringUtilities.FromChar(EscapeCharacter) + StringUtilities.FromChar(EscapeCharacter));
        // After the ampersand pass, set order does not matter, since no other replacement produces
        // a character that a later one would match.
        foreach (char charToEscape in charSet)
            value = value.Replace(StringUtilities.FromChar(charToEscape), StringUtilities.FromChar(EscapeCharacter) + StringUtilities.FromChar(charToEscape));
        return value;
    }
}

#endregion

}
