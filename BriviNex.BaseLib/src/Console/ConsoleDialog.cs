#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

using JetBrains.Annotations;

#endregion

namespace BriviNex.BaseLib.Console
{
// ReSharper disable InconsistentNaming

/// <summary>
/// Provides helper methods for console dialog.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public static class ConsoleDialog
{
    /// <summary>
    /// Increases indentation level.
    /// </summary>
    public static void Indent()
    {
        // Must be matched by Unindent. Nothing stops the level from growing without bound.
        IndentLevel++;
    }

    /// <summary>
    /// Decreases indentation level.
    /// </summary>
    public static void Unindent()
    {
        // Going below zero is not rejected here; the next indenting WriteLine throws
        // InvalidOperationException.
        IndentLevel--;
    }

    /// <summary>
    /// Reads the next line of characters from the console.
    /// </summary>
    /// <returns>
    /// The next line of characters from the input stream, or null if no more lines are available.
    /// </returns>
    /// <exception cref="IOException">
    /// An I/O error occurred.
    /// </exception>
    /// <exception cref="OutOfMemoryException">
    /// There is insufficient memory to allocate a string buffer.
    /// </exception>
    /// <remarks>
    /// <para>
    /// A line is defined as a sequence of characters followed by a carriage return (0x000d), a line feed (0x000a), or a carriage
    /// return followed immediately by a line feed. The string that is returned does not contain the terminating carriage return
    /// or line feed.
    /// </para>
    /// <para>
    /// This is a wrapper around the same method in <see cref="T:System.Console"/>.
    /// </para>
    /// </remarks>
    [CanBeNull]
    // ReSharper disable once InconsistentNaming    
    public static string ReadLine()
    {
        return System.Console.ReadLine();
    }

    /// <summary>
    /// Writes the text representation of the specified arguments, using the specified format
    /// information, to the standard output stream.
    /// </summary>
    /// <param name="format">
    /// A composite format string (see Remarks).
    /// </param>
    /// <param name="arg0">
    /// The object to format and write.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="format"/> is null.
    /// </exception>
    /// <exception cref="T:System.FormatException">
    /// The format specification in <paramref name="format"/> is invalid.
    /// </exception>
    /// <remarks>
    /// <para>
    /// This is a wrapper around the same method in <see cref="T:System.Console"/>.
    /// </para>
    /// </remarks>
    public static void Write
    (
        [NotNull]
        string format,
        [CanBeNull]
        object arg0
    )
    {
        Contract.Requires<ArgumentNullException>(format != null, "format");

        System.Console.Write(format, arg0);
    }

    /// <summary>
    /// Writes the text representation of the specified arguments, using the specified format
    /// information, to the standard output stream.
    /// </summary>
    /// <param name="format">
    /// A composite format string (see Remarks).
    /// </param>
    /// <param name="arg0">
    /// The first object to format and write.
    /// </param>
    /// <param name="arg1">
    /// The second object to format and write.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="format"/> is null.
    /// </exception>
    /// <exception cref="T:System.FormatException">
    /// The format specification in <paramref name="format"/> is invalid.
    /// </exception>
    /// <remarks>
    /// <para>
    /// This is a wrapper around the same method in <see cref="T:System.Console"/>.
    /// </para>
    /// </remarks>
    public static void Write
    (
        [NotNull]
        string format,
        [CanBeNull]
        object arg0,
        [CanBeNull]
        object arg1
    )
    {
        Contract.Requires<ArgumentNullException>(format != null, "format");

        System.Console.Write(format, arg0, arg1);
    }

    /// <summary>
    /// Writes the current line terminator to the standard output stream.
    /// </summary>
    /// <exception cref="T:System.IO.IOException">
    /// There was an I/O error. 
    /// </exception>
    /// <remarks>
    /// <para>
    /// This is a wrapper around the same method in <see cref="T:System.Console"/>.
    /// </para>
    /// </remarks>
    public static void WriteLine()
    {
        System.Console.WriteLine();
    }

    /// <summary>
    /// Writes value followed by the current line terminator to the standard output stream.
    /// </summary>
    /// <param name="value">
    /// The value to write.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="value"/> is null.
    /// </exception>
    /// <exception cref="T:System.IO.IOException">
    /// There was an I/O error. 
    /// </exception>
    /// <remarks>
    /// <para>
    /// This is an equivalent to the same method in <see cref="T:System.Console"/>, except that it is decorated
    /// with <see cref="NotNullAttribute"/>.
    /// </para>
    /// </remarks>
    public static void WriteLine
    (
        [NotNull]
        string value
    )
    {
        Contract.Requires<ArgumentNullException>(value != null, "value");

        // Only this overload applies IndentLevel; the Write overloads and the other WriteLine
        // overloads write with no leading spaces.
        if (IndentLevel < 0)
        {
            throw new InvalidOperationException();
        }
        // Each indent level is four spaces, so level 2 writes 8 spaces before the text. A negative
        // level throws just above, which catches an Unindent that has no matching Indent.
        System.Console.Write("".PadRight(IndentLevel * 4));
        System.Console.WriteLine(value);
    }

    /// <summary>
    /// Writes the text representation of the specified arguments, followed by the current line terminator,
    /// using the specified format information, to the standard output stream.
    /// </summary>
    /// <param name="format">
    /// A composite format string (see Remarks).
    /// </param>
    /// <param name="arg0">
    /// The first object to format and write.
    /// </param>
    /// <param name="arg1">
    /// The second object to format and write.
    /// </param>
    /// <exception cref="T:System.IO.IOException">
    /// There was an I/O error. 
    /// </exception>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="format"/> is null.
    /// </exception>
    /// <exception cref="T:System.FormatException">
    /// The format specification in <paramref name="format"/> is invalid.
    /// </exception>
    /// <remarks>
    /// <para>
    /// This is a wrapper around the same method in <see cref="T:System.Console"/>.
    /// </para>
    /// </remarks>
    public static void WriteLine
    (
        [NotNull]
        string format,
        [CanBeNull]
        object arg0,
        [CanBeNull]
        object arg1
    )
    {
        Contract.Requires<ArgumentNullException>(format != null, "format");
        System.Console.WriteLine(format, arg0, arg1);
    }

    /// <summary>
    /// Prints a value tree by recursively enumerating the value and its children.
    /// </summary>
    /// <param name="labelText">
    /// The label of the value.
    /// </param>
    /// <param name="value">
    /// The value to print.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="labelText"/> is null.</para>
    /// </exception>
    public static void PrintValue
    (
        [NotNull]
        string labelText,
        [CanBeNull]
        object value
    )
    {
        Contract.Requires<ArgumentNullException>(labelText != null, "labelText");
        PrintValue(labelText, value, false);
    }

    /// <summary>
    /// Prints a value tree by recursively enumerating the value and its children.
    /// </summary>
    /// <param name="labelText">
    /// The label of the value.
    /// </param>
    /// <param name="value">
    /// The value to print.
    /// </param>
    /// <param name="withTypes">
    /// Whether to display the type name of the values.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="labelText"/> is null.
    /// </exception>
    public static void PrintValue
    (
        [NotNull]
        string labelText,
        [CanBeNull]
        object value,
        bool withTypes
    )
    {
        Contract.Requires<ArgumentNullException>(labelText != null, "labelText");
        PrintValue(labelText, value, withTypes, int.MaxValue);
    }

    /// <summary>
    /// Prints a value tree by recursively enumerating the value and its children.
    /// </summary>
    /// <param name="labelText">
    /// The label of the value.
    /// </param>
    /// <param name="value">
    /// The value to print.
    /// </param>
    /// <param name="withTypes">
    /// Whether to display the type name of the values.
    /// </param>
    /// <param name="maximumDepth">
    /// The maximum depth of objects to enumerate.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="labelText"/> is null.
    /// </exception>
    /// <exception cref="T:System.ArgumentOutOfRangeException">
    /// <paramref name="maximumDepth"/> is less than zero.
    /// </exception>
    public static void PrintValue
    (
        [NotNull]
        string labelText,
        [CanBeNull]
        object value,
        bool withTypes,
        int maximumDepth
    )
    {
        Contract.Requires<ArgumentNullException>(labelText != null, "labelText");
        Contract.Requires<ArgumentOutOfRangeException>(maximumDepth >= 0, "maximumDepth");

        PrintValue(labelText, value, withTypes, maximumDepth, new Stack<string>(), new Stack<object>());
    }

    /// <summary>
    /// Prints a value tree by recursively enumerating the value and its children.
    /// </summary>
    /// <param name="labelText">
    /// The label of the value.
    /// </param>
    /// <param name="value">
    /// The value to print.
    /// </param>
    /// <param name="withTypes">
    /// Whether to display the type name of the values.
    /// </param>
    /// <param name="maximumDepth">
    /// The maximum depth of objects to enumerate.
    /// </param>
    /// <param name="labelTextRecursionPreventionStack">
    /// The recursion prevention stack containing the labels of the values.
    /// </param>
    /// <param name="valueRecursionPreventionStack">
    /// The recursion prevention stack containing the values.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="labelText"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="labelTextRecursionPreventionStack"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="valueRecursionPreventionStack"/> is null.</para>
    /// </exception>
    /// <exception cref="T:System.ArgumentOutOfRangeException">
    /// <paramref name="maximumDepth"/> is less than zero.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static void PrintValue
    (
        [NotNull]
        string labelText,
        [CanBeNull]
        object value,
        bool withTypes,
        int maximumDepth,
        [NotNull]
        Stack<string> labelTextRecursionPreventionStack,
        [NotNull]
        Stack<object> valueRecursionPreventionStack
    )
    {
        Contract.Requires<ArgumentNullException>(labelText != null, "labelText");
        Contract.Requires<ArgumentOutOfRangeException>(maximumDepth >= 0, "maximumDepth");
        Contract.Requires<ArgumentNullException>(labelTextRecursionPreventionStack != null,
            "labelTextRecursionPreventionStack");
        Contract.Requires<ArgumentNullException>(valueRecursionPreventionStack != null,
            "valueRecursionPreventionStack");

        // A depth of zero prints nothing, not even the label line, so the public overload that
        // takes maximumDepth prints nothing when given zero.
        if (maximumDepth == 0)
        {
            return;
        }

        Type valueType = null;
        var valueText = Resource1.NullValueText;
        if (value != null)
        {
            valueType = value.GetType();
            valueText = value.ToString();
            // Primitive types such as int and double show their ToString text as it is. Strings
            // and all other non-primitive values are wrapped with their own resource formats, so
            // they can be told apart from primitives.
            if (!valueType.IsPrimitive)
            {
                if (value is string)
                {
                    valueText = string.Format(CultureInfo.CurrentCulture, Resource1.StringValueFormat, valueText);
                }
                else
                {
                    valueText = string.Format(CultureInfo.CurrentCulture, Resource1.OtherValueFormat, valueText);
                }
            }
        }

        var format = (withTypes ? Resource1.ValueFormatWithType : Resource1.ValueFormatNoType);
        // The format gets the label as {0}, the value text as {1} and the type as {2}. The type is
        // null for a null value, and the no-type format can simply leave {2} out.
        WriteLine(string.Format(CultureInfo.CurrentCulture, format, labelText, valueText, valueType));

        if (value == null)
        {
            return;
        }

        // A little bit weird implementation of maximumDepth for types that we do not want to enumerate.
        var availableDepth = int.MaxValue;
        if (valueType == typeof(DateTime))
        {
            availableDepth = 0;
        }
        if (valueType == typeof(string))
        {
            availableDepth = 0;
        }
        // Children get one level less than this value. DateTime and string force the limit to
        // zero, so their properties and characters are never listed. For example, maximumDepth 3
        // gives children 2 and grandchildren 1, and a value at depth 1 prints only its own line.
        var maximumDepthForChildren = Math.Min(maximumDepth - 1, availableDepth);
        if (maximumDepthForChildren == 0)
        {
            return;
        }

        // Will enumerate grand-children if not already processed
        if (labelTextRecursionPreventionStack.Contains(labelText))
        {
            return;
        }
        if (valueRecursionPreventionStack.Contains(value))
        {
            return;
        }
        // Both stacks are pushed here and popped in the finally blocks below, so they hold exactly
        // the current ancestor path even when printing throws. Only ancestors are checked, so a
        // value shared by two siblings is expanded under each of them.
        labelTextRecursionPreventionStack.Push(labelText);
        try
        {
            valueRecursionPreventionStack.Push(value);
            try
            {
                // Enumerate array elements first
                var array = value as Array;
                if (array != null)
                {
                    Indent();
                    try
                    {
                        // Elements get the depth left for children and the ancestor stacks, like
                        // properties, so a child that refers back to an ancestor is not expanded.
                        for (var index = array.GetLowerBound(0); index <= array.GetUpperBound(0); index++)
                        {
                            PrintValue(string.Format(CultureInfo.CurrentCulture, Resource1.ArrayIndexFormat, index),
                                array.GetValue(index), withTypes, maximumDepthForChildren,
                                labelTextRecursionPreventionStack, valueRecursionPreventionStack);
                        }
                    }
                    finally
                    {
                        Unindent();
                    }
                    return;
                }

                // Only public instance properties are read. Fields and static members are not
                // printed.
                var propertyInfos = valueType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                if (propertyInfos.Length != 0)
                {
                    Indent();
                    try
                    {
                        PrintProperties(value, withTypes, maximumDepthForChildren, propertyInfos,
                            labelTextRecursionPreventionStack, valueRecursionPreventionStack);
                    }
                    finally
                    {
                        Unindent();
                    }
                }
            }
            finally
            {
                valueRecursionPreventionStack.Pop();
            }
        }
        finally
        {
            labelTextRecursionPreventionStack.Pop();
        }
    }

    /// <summary>
    /// Prints the properties of a value.
    /// </summary>
    /// <param name="value">
    /// The value.
    /// </param>
    /// <param name="withTypes">
    /// Whether to display the type name of the values.
    /// </param>
    /// <param name="maximumDepth">
    /// The maximum depth of objects to enumerate.
    /// </param>
    /// <param name="propertyInfos">
    /// The properties of the value.
    /// </param>
    /// <param name="labelTextRecursionPreventionStack">
    /// The recursion prevention stack containing the labels of the values.
    /// </param>
    /// <param name="valueRecursionPreventionStack">
    /// The recursion prevention stack containing the values.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="value"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="propertyInfos"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="labelTextRecursionPreventionStack"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="valueRecursionPreventionStack"/> is null.</para>
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private static void PrintProperties
    (
        [NotNull]
        object value,
        bool withTypes,
        int maximumDepth,
        [NotNull]
        IEnumerable<PropertyInfo> propertyInfos,
        [NotNull]
        Stack<string> labelTextRecursionPreventionStack,
        [NotNull]
        Stack<object> valueRecursionPreventionStack
    )
    {
        // Properties are printed in the order reflection returns them.
        foreach (var propertyInfo in propertyInfos)
        {
            // Skip indexed properties
            if (propertyInfo.GetIndexParameters().Length != 0)
            {
                continue;
            }
            // A getter that throws, or an error while printing that property's subtree, only drops
            // that property and the rest are still printed. The try/finally blocks in PrintValue
            // have already undone the indent and the stack pushes by then.
            try
            {
                var propertyValue = propertyInfo.GetValue(value, null);
                PrintValue(propertyInfo.Name, propertyValue, withTypes, maximumDepth, labelTextRecursionPreventionStack,
                    valueRecursionPreventionStack);
            }
            catch (Exception)
            {
                // Intentional, ignore this property and process others
            }
        }
    }

    /// <summary>
    /// Prints the elements of a (one-dimensional) array.
    /// </summary>
    /// <param name="array">
    /// The array.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="array"/> is null.
    /// </exception>
    /// <exception cref="T:System.ArgumentException">
    /// <paramref name="array"/> is not one-dimensional, and the current implementation cannot handle multi-dimensional arrays.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static void PrintArrayElements
    (
        [NotNull]
        Array array
    )
    {
        Contract.Requires<ArgumentNullException>(array != null, "array");
        Contract.Requires<ArgumentException>(array.Rank == 1, "array.Rank == 1");

        PrintArrayElements(array, false);
    }

    /// <summary>
    /// Prints the elements of a (one-dimensional) array.
    /// </summary>
    /// <param name="array">
    /// The array.
    /// </param>
    /// <param name="withTypes">
    /// Whether to display the type name of the elements.
    /// </param>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="array"/> is null.
    /// </exception>
    /// <exception cref="T:System.NotImplementedException">
    /// <paramref name="array"/> is not one-dimensional, and the current implementation cannot handle multi-dimensional arrays.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static void PrintArrayElements
    (
        [NotNull]
        Array array,
        bool withTypes
    )
    {
        Contract.Requires<ArgumentNullException>(array != null, "array");

        // Only one-dimensional arrays are supported. This overload throws NotImplementedException,
        // while the overload without withTypes fails its ArgumentException contract first.
        if (array.Rank != 1)
        {
            throw new NotImplementedException();
        }

        // Bounds come from GetLowerBound and GetUpperBound, so arrays that do not start at 0 are
        // also walked and labelled with their real indices, for example 1 to 3.
        for (var index = array.GetLowerBound(0); index <= array.GetUpperBound(0); index++)
        {
            var labelText = string.Format(CultureInfo.CurrentCulture, Resource1.ArrayIndexFormat, index);
            PrintValue(labelText, array.GetValue(index), withTypes);
        }
    }

    /// <summary>
    /// Selects and performs an action from a list of actions that have method name and class name reasonable for a menu item.
    /// </summary>
    /// <param name="promptText">
    /// The text to prompt the user for selection.
    /// </param>
    /// <param name="escapeText">
    /// The text for the escape item.
    /// </param>
    /// <param name="actionList">
    /// The list of actions to select from.
    /// </param>
    /// <returns>
    /// <c>true</c> if an action was performed; <c>false</c> otherwise.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="promptText"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="escapeText"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="actionList"/> is null.</para>
    /// </exception>
    /// <exception cref="T:System.ArgumentException">
    /// <paramref name="actionList"/> contains a null element.
    /// </exception>
    /// <remarks>
    /// <para>
    /// The menu item titles are built by formatting class name + "." + method name.
    /// This facility is mainly intended for dialogs over a couple of simple class instances.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static bool SelectAndPerformAction
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        [NotNull]
        string escapeText,
        [NotNull]
        IEnumerable<Action> actionList
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");
        Contract.Requires<ArgumentNullException>(escapeText != null, "escapeText");
        Contract.Requires<ArgumentNullException>(actionList != null, "actionList");
        // The null guard inside the ForAll check keeps that check from enumerating a null list.
        // The contract above it has already rejected null.
        Contract.Requires<ArgumentException>((actionList == null) || Contract.ForAll(actionList, action => action != null));

        // Create the list of titles
        var actionTitleDictionary = new Dictionary<Action, string>();
        foreach (var action in actionList)
        {
            // The title is built from the declaring type's full name and the method name. Lambdas
            // therefore show generated names.
            var title = string.Format(CultureInfo.CurrentCulture, Resource1.PerformActionTitle,
                action.Method.DeclaringType.FullName, action.Method.Name);
            // The action is the dictionary key, and Dictionary.Add throws ArgumentException for a
            // duplicate. Delegates compare by target and method, so the same method on the same
            // instance given twice fails here.
            actionTitleDictionary.Add(action, title);
        }

        // Perform selection
        {
            // The menu always includes the escape item at 0. Choosing it returns null, and then no
            // action runs and the method returns false.
            var action = SelectItem(promptText, escapeText, actionTitleDictionary);
            if (action == null)
            {
                return false;
            }
            action();
            return true;
        }
    }

    /// <summary>
    /// Prompts the console user to select a constant from an enumeration.
    /// </summary>
    /// <typeparam name="T">
    /// The type of enumeration to use.
    /// </typeparam>
    /// <param name="promptText">
    /// The text to prompt the user for selection.
    /// </param>
    /// <returns>
    /// The value of enumeration corresponding to the selection made.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="promptText"/> is null.
    /// </exception>
    /// <remarks>
    /// <para>
    /// The display titles are build by formatting constant name + " (" + constant value + ")",
    /// where the value is converted to a 32-bit signed integer.
    /// </para>
    /// </remarks>
    public static T SelectEnum<T>
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText
    )
        where T : struct
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        return SelectEnum<T>(promptText, null);
    }

    /// <summary>
    /// Prompts the console user to select a constant from an enumeration.
    /// </summary>
    /// <typeparam name="T">
    /// The type of enumeration to use.
    /// </typeparam>
    /// <param name="promptText">
    /// The text to prompt the user for selection.
    /// </param>
    /// <param name="defaultValue">
    /// The the value of enumeration to use if the user hits Enter without making any explicit selection.
    /// </param>
    /// <returns>
    /// The value of enumeration corresponding to the selection made.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="promptText"/> is null.
    /// </exception>
    /// <remarks>
    /// <para>
    /// The display titles are build by formatting constant name + " (" + constant value + ")",
    /// where the value is converted to a 32-bit signed integer.
    /// </para>
    /// </remarks>
    public static T SelectEnum<T>
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        T? defaultValue
    )
        where T : struct
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        // Convert the default value to int, if any
        int? defaultIndex = null;
        if (defaultValue != null)
        {
            // Note that ToUInt64 cannot be used, even if the base type is UInt64, since the caller could request anything.
            defaultIndex = Convert.ToInt32(defaultValue.Value, CultureInfo.InvariantCulture);
        }

        // Prepare the needed data structures
        var enumEntryDictionary = new SortedDictionary<int, string>();
        // Note: A replacement to the call below with System.Enum.GetValues
        // would not work, because both fields and properties can be defined in the Enum.
        var fieldInfos = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static);
        if (fieldInfos.Length == 0)
        {
            // An enum with no constants cannot offer a menu, so it fails before any output.
            throw new ArgumentException(Resource1.ConsoleDialog_SelectEnum_NoFields);
        }
        // The array has one slot more than there are fields because menu numbers start at 1. Slot
        // 0 is never filled or chosen. For three constants the array has 4 slots and the menu
        // numbers are 1 to 3.
        var enumValueArray = new int[fieldInfos.Length + 1];

        // Fill the entries
        var enumCount = 1;
        int? foundIndex = null;
        foreach (var fieldInfo in fieldInfos)
        {
            // Get the value of the constant
            var value = Convert.ToInt32(fieldInfo.GetRawConstantValue(), CultureInfo.InvariantCulture);
            // Save enumeration values to value array
            enumValueArray[enumCount] = value;
            // Add a corresponding menu row
            enumEntryDictionary[enumCount] = string.Format(CultureInfo.CurrentCulture, Resource1.EnumFieldFormat,
                fieldInfo.Name);
            // Check for found default index
            if (value == defaultIndex)
            {
                foundIndex = enumCount;
            }
            enumCount++;
        }

        // Show menu & select
        var choice = SelectFromMenu(promptText, enumEntryDictionary, foundIndex);
        // Get back the enumeration value
        var result = (T)Enum.ToObject(typeof(T), enumValueArray[choice]);
        return result;
    }

    /// <summary>
    /// Prompts the console user to select values from a list.
    /// </summary>
    /// <param name="promptText">
    /// The text to prompt the user for selection.
    /// </param>
    /// <param name="choiceItemArray">
    /// The choice items to use.
    /// </param>
    /// <returns>
    /// The index of the choice.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="promptText"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="choiceItemArray"/> is null.</para>
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static int SelectFromChoices
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        [NotNull]
        KeyValuePair<string, string>[] choiceItemArray
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");
        Contract.Requires<ArgumentNullException>(choiceItemArray != null, "choiceItemArray");

        var result = SelectFromChoices(promptText, choiceItemArray, null);
        return result;
    }

    /// <summary>
    /// Prompts the console user to select values from a list.
    /// </summary>
    /// <param name="promptText">
    /// The text to prompt the user for selection.
    /// </param>
    /// <param name="choiceItemArray">
    /// The choice items to use.
    /// </param>
    /// <param name="defaultSelection">
    /// The the values from list to use if the user hits Enter without making any explicit selection,
    /// or <c>null</c> if no default selection is wanted.
    /// </param>
    /// <returns>
    /// The index of the choice.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="promptText"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="choiceItemArray"/> is null.</para>
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static int SelectFromChoices
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        [NotNull]
        KeyValuePair<string, string>[] choiceItemArray,
        int? defaultSelection
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");
        Contract.Requires<ArgumentNullException>(choiceItemArray != null, "choiceItemArray");

        // defaultSelection is an index into choiceItemArray. Its key becomes the text that
        // InputString returns when the user presses Enter.
        var defaultKey = (defaultSelection != null) ?
            choiceItemArray[defaultSelection.Value].Key : null;

        var choiceItems = new StringBuilder();
        // The prompt lists every choice as key and description, joined by the separator resource,
        // and is built once before the loop.
        foreach (var kvp in choiceItemArray)
        {
            if (choiceItems.Length != 0)
            {
                choiceItems.Append(Resource1.ChoicesSeparator);
            }
            choiceItems.AppendFormat(Resource1.ChoiceItemFormat, kvp.Key, kvp.Value);
        }
        var promptWithChoices = string.Format(CultureInfo.CurrentCulture, Resource1.ChoicesFullPromptFormat,
            promptText, choiceItems);
        // The loop ends only on a matching key. Closed input ends it with EndOfStreamException
        // from InputString.
        while (true)
        {
            var stringResult = InputString(promptWithChoices, defaultKey);
            // Input is upper-cased with the current culture before an exact, case-sensitive match.
            // Keys must therefore be stored in upper case, or they can never be chosen. The
            // default key is upper-cased too.
            stringResult = stringResult.ToUpper(CultureInfo.CurrentCulture);
            // FindIndex returns the first match, so with duplicate keys the first entry wins. An
            // unmatched answer asks again with no error message.
            var index = Array.FindIndex(choiceItemArray, element => element.Key == stringResult);
            if ((index != -1) && (index >= 0) && (index < choiceItemArray.Length))
            {
                return index;
            }
        }
    }

    /// <summary>
    /// Prompts the console user to select an item from a menu.
    /// </summary>
    /// <param name="promptText">
    /// The text to prompt the user for selection.
    /// </param>
    /// <param name="menuItemDictionary">
    /// The dictionary of menu items.
    /// </param>
    /// <returns>
    /// The key of the selected item, or -1 for the none selection.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="promptText"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="menuItemDictionary"/> is null.</para>
    /// </exception>
    /// <exception cref="T:System.ArgumentException">
    /// <paramref name="menuItemDictionary"/> is empty.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static int SelectFromMenu
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        [NotNull]
        SortedDictionary<int, string> menuItemDictionary
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");
        Contract.Requires<ArgumentNullException>(menuItemDictionary != null, "menuItemDictionary");
        Contract.Requires<ArgumentException>(menuItemDictionary.Count != 0, "menuItemDictionary.Count != 0");

        var result = SelectFromMenu(promptText, menuItemDictionary, null);
        return result;
    }

    /// <summary>
    /// Prompts the console user to select an item from a menu.
    /// </summary>
    /// <param name="promptText">
    /// The text to prompt the user for selection.
    /// </param>
    /// <param name="menuItemDictionary">
    /// The dictionary of menu items.
    /// </param>
    /// <param name="defaultSelection">
    /// The default selection even when the user hits Enter without making any explicit selection,
    /// or <c>null</c> if no default selection is wanted.
    /// </param>
    /// <returns>
    /// The key of the selected item, or -1 for the none selection.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="promptText"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="menuItemDictionary"/> is null.</para>
    /// </exception>
    /// <exception cref="T:System.ArgumentException">
    /// <paramref name="menuItemDictionary"/> is empty.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static int SelectFromMenu
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        [NotNull]
        SortedDictionary<int, string> menuItemDictionary,
        int? defaultSelection
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");
        Contract.Requires<ArgumentNullException>(menuItemDictionary != null, "menuItemDictionary");
        Contract.Requires<ArgumentException>(menuItemDictionary.Count != 0, "menuItemDictionary.Count != 0");

        // Display items
        foreach (var kvp in menuItemDictionary)
        {
            WriteLine(Resource1.MenuItemLine, kvp.Key, kvp.Value);
        }

        // Prompt
        while (true)
        {
            // Any integer is accepted by InputInt32, and only keys present in the menu end the
            // loop. A default that is not a key makes Enter ask again forever until something else
            // is typed.
            var result = InputInt32(promptText, defaultSelection);
            if (menuItemDictionary.ContainsKey(result))
            {
                return result;
            }
        }
    }

    /// <summary>
    /// Prompts the console user to select an item from a dictionary.
    /// </summary>
    /// <param name="promptText">
    /// The text to prompt the user for selection.
    /// </param>
    /// <param name="escapeText">
    /// The text for the escape item.
    /// </param>
    /// <param name="itemTextDictionary">
    /// The dictionary of items to select from, and their corresponding texts (prompts).
    /// </param>
    /// <returns>
    /// The selected item, or <c>null</c> if the escape item was selected.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="promptText"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="escapeText"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="itemTextDictionary"/> is null.</para>
    /// </exception>
    /// <remarks>
    /// <para>
    /// This is a convenience method. If you require more control over the items selected,
    /// you could use the other <see cref="O:BriviNex.BaseLib.Console.SelectFromMenu" /> methods with dictionary.
    /// </para>
    /// </remarks>
    [CanBeNull]
    public static object SelectItem
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        [NotNull]
        string escapeText,
        [NotNull]
        Dictionary<object, string> itemTextDictionary
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");
        Contract.Requires<ArgumentNullException>(escapeText != null, "escapeText");
        Contract.Requires<ArgumentNullException>(itemTextDictionary != null, "itemTextDictionary");

        var result = SelectItem<object>(promptText, escapeText, itemTextDictionary);
        return result;
    }

    /// <summary>
    /// Prompts the console user to select an item from a dictionary.
    /// </summary>
    /// <typeparam name="T">
    /// The type of items.
    /// </typeparam>
    /// <param name="promptText">
    /// The text to prompt the user for selection.
    /// </param>
    /// <param name="escapeText">
    /// The text for the escape item.
    /// </param>
    /// <param name="itemTextDictionary">
    /// The dictionary of items to select from, and their corresponding texts (prompts).
    /// </param>
    /// <returns>
    /// The selected item, or <c>null</c> if the escape item was selected.
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="promptText"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="escapeText"/> is null.</para>
    /// <para>-or-</para>
    /// <para><paramref name="itemTextDictionary"/> is null.</para>
    /// </exception>
    /// <remarks>
    /// <para>
    /// This is a convenience method. If you require more control over the items selected,
    /// you could use the other <see cref="O:BriviNex.BaseLib.Console.SelectFromMenu" /> methods with dictionary.
    /// </para>
    /// </remarks>
    [CanBeNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static T SelectItem<T>
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        [NotNull]
        string escapeText,
        [NotNull]
        Dictionary<T, string> itemTextDictionary
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");
        Contract.Requires<ArgumentNullException>(escapeText != null, "escapeText");
        Contract.Requires<ArgumentNullException>(itemTextDictionary != null, "itemTextDictionary");

        var count = itemTextDictionary.Count;

        // Build SortedDictionary and T[] items
        var sortedDictionary = new SortedDictionary<int, string>();
        // Index 0 is left for the escape item, so the items take 1 to count. For two items the
        // array has 3 slots.
        var itemArray = new T[count + 1];
        var itemIndex = 1;
        // Menu numbers follow the dictionary's enumeration order, which Dictionary does not
        // promise to be insertion order.
        foreach (var kvp in itemTextDictionary)
        {
            sortedDictionary[itemIndex] = string.Format(CultureInfo.CurrentCulture, Resource1.SelectMenuItemFormat,
                kvp.Value);
            itemArray[itemIndex] = kvp.Key;
            itemIndex++;
        }

        // Manually add escape text; it will be always sorted on the first (zeroth) position
        sortedDictionary[0] = escapeText;

        // Show menu & select
        var choice = SelectFromMenu(promptText, sortedDictionary, 0);
        if (choice == 0)
        {
            // For value types the escape result is default(T), which cannot be told apart from an
            // item equal to default(T).
            return default(T);
        }
        else
        {
            var result = itemArray[choice];
            return result;
        }
    }

    /// <summary>
    /// Prompts the console user to select a Yes/No value.
    /// </summary>
    /// <param name="promptText">
    /// The text to prompt the user for selection.
    /// </param>
    /// <returns>
    /// The value corresponding to the selection made (to True or False).
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="promptText"/> is null.
    /// </exception>
    public static bool SelectYesNo
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");
        // The one-argument overload passes false, so pressing Enter means No.
        var result = SelectYesNo(promptText, false);
        return result;
    }

    /// <summary>
    /// Prompts the console user to select a Yes/No value.
    /// </summary>
    /// <param name="promptText">
    /// The text to prompt the user for selection.
    /// </param>
    /// <param name="defaultSelection">
    /// Tthe value to use if the user hits Enter without making any explicit selection.
    /// </param>
    /// <returns>
    /// The value corresponding to the selection made (to True or False).
    /// </returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="promptText"/> is null.
    /// </exception>
    public static bool SelectYesNo
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        bool? defaultSelection
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        var defaultIndex = (int?)null;
        if (defaultSelection != null)
        {
            // The indices match the order of the array below: Yes is at 0 and No at 1.
            defaultIndex = defaultSelection.Value ? 0 : 1;
        }

        var result = SelectFromChoices(promptText, new[]
        {
            new KeyValuePair<string, string>(Resource1.YesChoiceKey, Resource1.YesChoiceValue),
            new KeyValuePair<string, string>(Resource1.NoChoiceKey, Resource1.NoChoiceValue),
        }, defaultIndex);
        // Index 0 is the Yes entry.
        return (result == 0);
    }

    /// <summary>
    /// Prompts the console user for a Boolean value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <returns>
    /// A Boolean value corresponding to the input entered by the user.
    /// </returns>
    public static bool InputBoolean
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        var result = InputBoolean(promptText, (bool?)null);
        return result;
    }

    /// <summary>
    /// Prompts the console user for a Boolean value, with an optional default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="defaultValue">
    /// Default value to use if the user fails to enter a value that is recognized as a Boolean.
    /// </param>
    /// <returns>
    /// A Boolean value corresponding to the input entered by the user.
    /// </returns>
    public static bool InputBoolean
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        bool? defaultValue
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        // The default is shown as Boolean.ToString text, "True" or "False", which TryParse accepts
        // when Enter returns it.
        var localDefaultText = (defaultValue != null) ? defaultValue.ToString() : null;
        bool result;
        while (true)
        {
            // Input that does not parse asks again. An empty line gives the default text when a
            // default exists, and otherwise fails to parse and asks again.
            var stringResult = InputString(promptText, localDefaultText);
            if (bool.TryParse(stringResult, out result))
            {
                return result;
            }
        }
    }

    /// <summary>
    /// Prompts the console user for a byte value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <returns>
    /// A byte value corresponding to the input entered by the user.
    /// </returns>
    public static byte InputByte
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        var result = InputByte(promptText, (byte?)null);
        return result;
    }

    /// <summary>
    /// Prompts the console user for a byte value, with an optional default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="defaultValue">
    /// Default value to use if the user fails to enter a value that is recognized as a byte.
    /// </param>
    /// <returns>
    /// A byte value corresponding to the input entered by the user.
    /// </returns>
    public static byte InputByte
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        byte? defaultValue
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        // The default is formatted and later parsed with the current culture, so Enter gives back
        // the same byte.
        var localDefaultText = (defaultValue != null) ? defaultValue.ToString() : null;
        byte result;
        while (true)
        {
            var stringResult = InputString(promptText, localDefaultText);
            if (byte.TryParse(stringResult, out result))
            {
                return result;
            }
        }
    }

    /// <summary>
    /// Prompts the console user for a DateTime value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <returns>
    /// A DateTime value corresponding to the input entered by the user.
    /// </returns>
    public static DateTime InputDateTime
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        var result = InputDateTime(promptText, (DateTime?)null);
        return result;
    }

    /// <summary>
    /// Prompts the console user for a DateTime value, with an optional default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="defaultValue">
    /// Default value to use if the user fails to enter a value that is recognized as a DateTime.
    /// </param>
    /// <returns>
    /// A DateTime value corresponding to the input entered by the user.
    /// </returns>
    public static DateTime InputDateTime
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        DateTime? defaultValue
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        // The default is formatted with the current culture's ToString, and TryParse reads it with
        // the same culture. Parts the default format leaves out, such as milliseconds, are lost
        // when Enter is used.
        var localDefaultText = (defaultValue != null) ? defaultValue.ToString() : null;
        DateTime result;
        while (true)
        {
            var stringResult = InputString(promptText, localDefaultText);
            if (DateTime.TryParse(stringResult, out result))
            {
                return result;
            }
        }
    }

    /// <summary>
    /// Prompts the console user for a double value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <returns>
    /// A double value corresponding to the input entered by the user.
    /// </returns>
    public static double InputDouble
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        var result = InputDouble(promptText, (double?)null);
        return result;
    }

    /// <summary>
    /// Prompts the console user for a double value, with an optional default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="defaultValue">
    /// Default value to use if the user fails to enter a value that is recognized as a double.
    /// </param>
    /// <returns>
    /// A double value corresponding to the input entered by the user.
    /// </returns>
    public static double InputDouble
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        double? defaultValue
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        // The default is formatted with the current culture's default ToString, and Enter parses
        // that text again, so the result can differ from the given double in the last digits.
        var localDefaultText = (defaultValue != null) ? defaultValue.ToString() : null;
        double result;
        while (true)
        {
            var stringResult = InputString(promptText, localDefaultText);
            if (double.TryParse(stringResult, out result))
            {
                return result;
            }
        }
    }

    /// <summary>
    /// Prompts the console user for an Int32 value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <returns>
    /// An Int32 value corresponding to the input entered by the user.
    /// </returns>
    public static int InputInt32
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        var result = InputInt32(promptText, (int?)null);
        return result;
    }

    /// <summary>
    /// Prompts the console user for an Int32 value, with an optional default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="defaultValue">
    /// Default value to use if the user fails to enter a value that is recognized as an Int32.
    /// </param>
    /// <returns>
    /// An Int32 value corresponding to the input entered by the user.
    /// </returns>
    public static int InputInt32
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        int? defaultValue
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        // The default text is parsed by the same TryParse, so pressing Enter returns this value.
        // Out-of-range or non-numeric input asks again.
        var localDefaultText = (defaultValue != null) ? defaultValue.ToString() : null;
        int result;
        while (true)
        {
            var stringResult = InputString(promptText, localDefaultText);
            if (int.TryParse(stringResult, out result))
            {
                return result;
            }
        }
    }

    /// <summary>
    /// Prompts the console user for an Int64 value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <returns>
    /// An Int64 value corresponding to the input entered by the user.
    /// </returns>
    public static long InputInt64
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        var result = InputInt64(promptText, (long?)null);
        return result;
    }

    /// <summary>
    /// Prompts the console user for an Int64 value, with an optional default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="defaultValue">
    /// Default value to use if the user fails to enter a value that is recognized as an Int64.
    /// </param>
    /// <returns>
    /// An Int64 value corresponding to the input entered by the user.
    /// </returns>
    public static long InputInt64
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        long? defaultValue
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        // Same loop as InputInt32, with Int64 range.
        var localDefaultText = (defaultValue != null) ? defaultValue.ToString() : null;
        long result;
        while (true)
        {
            var stringResult = InputString(promptText, localDefaultText);
            if (long.TryParse(stringResult, out result))
            {
                return result;
            }
        }
    }

    /// <summary>
    /// Prompts the console user for a string value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <returns>
    /// A string value corresponding to the input entered by the user.
    /// </returns>
    [NotNull]
    public static string InputString
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        var result = InputString(promptText, null);
        return result;
    }

    /// <summary>
    /// Prompts the console user for a string value, with an optional default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="defaultValue">
    /// Default value to accept as input.
    /// </param>
    /// <returns>
    /// A string value corresponding to the input entered by the user.
    /// </returns>
    [NotNull]
    public static string InputString
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        [CanBeNull]
        string defaultValue
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        string result;
        // The yellow colour covers the prompt and the typed echo, and disposing ForegroundColor at
        // the end of the using block is expected to restore the earlier colour even when this
        // throws.
        using (new ForegroundColor(ConsoleColor.Yellow))
        {
            if (defaultValue == null)
            {
                Write(Resource1.InputPromptNoDefault, promptText);
            }
            else
            {
                Write(Resource1.InputPromptWithDefault, promptText, defaultValue);
            }
            result = ReadLine();
            // ReadLine returns null when input is closed or redirected to its end. Throwing here
            // ends every retry loop that calls this method, which could otherwise repeat forever.
            if (result == null)
            {
                throw new EndOfStreamException();
            }
            // If a defaultValue is specified, and the user just hits enter, use it.
            if ((defaultValue != null) && string.IsNullOrEmpty(result))
            {
                result = defaultValue;
            }
        }
        return result;
    }

    /// <summary>
    /// Prompts the console user for a Boolean value, with a default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="value">
    /// Default value to use if the user fails to enter a value that is recognized as a Boolean.
    /// </param>
    /// <remarks>
    /// <para>
    /// This is only a wrapper around other ConsoleDialog family methods; this routine may one day be turned into a ref
    /// method (if this console input system is made really generic), removing the need to pass 2 parameters. This has
    /// not been done in order to minimize disruption to the current codebase which uses these methods.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
    public static void PromptForValue
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        ref bool value
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        // The current value becomes the shown default, so Enter leaves it unchanged.
        value = InputBoolean(promptText, value);
    }

    /// <summary>
    /// Prompts the console user for a byte value, with a default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="value">
    /// Default value to use if the user fails to enter a value that is recognized as a byte.
    /// </param>
    /// <remarks>
    /// <para>
    /// This is only a wrapper around other ConsoleDialog family methods; this routine may one day be turned into a ref
    /// method (if this console input system is made really generic), removing the need to pass 2 parameters. This has
    /// not been done in order to minimize disruption to the current codebase which uses these methods.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
    public static void PromptForValue
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        ref byte value
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        value = InputByte(promptText, value);
    }

    /// <summary>
    /// Prompts the console user for a DateTime value, with a default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="value">
    /// Default value to use if the user fails to enter a value that is recognized as an DateTime.
    /// </param>
    /// <remarks>
    /// <para>
    /// This is only a wrapper around other ConsoleDialog family methods; this routine may one day be turned into a ref
    /// method (if this console input system is made really generic), removing the need to pass 2 parameters. This has
    /// not been done in order to minimize disruption to the current codebase which uses these methods.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
    public static void PromptForValue
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        ref DateTime value
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        value = InputDateTime(promptText, value);
    }

    /// <summary>
    /// Prompts the console user for an double value, with a default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="value">
    /// Default value to use if the user fails to enter a value that is recognized as an double.
    /// </param>
    /// <remarks>
    /// <para>
    /// This is only a wrapper around other ConsoleDialog family methods; this routine may one day be turned into a ref
    /// method (if this console input system is made really generic), removing the need to pass 2 parameters. This has
    /// not been done in order to minimize disruption to the current codebase which uses these methods.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
    public static void PromptForValue
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        ref double value
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        value = InputDouble(promptText, value);
    }

    /// <summary>
    /// Prompts the console user for an Int32 value, with a default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="value">
    /// Default value to use if the user fails to enter a value that is recognized as an Int32.
    /// </param>
    /// <remarks>
    /// <para>
    /// This is only a wrapper around other ConsoleDialog family methods; this routine may one day be turned into a ref
    /// method (if this console input system is made really generic), removing the need to pass 2 parameters. This has
    /// not been done in order to minimize disruption to the current codebase which uses these methods.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
    public static void PromptForValue
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        ref int value
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        value = InputInt32(promptText, value);
    }

    /// <summary>
    /// Prompts the console user for an Int64 value, with a default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="value">
    /// Default value to use if the user fails to enter a value that is recognized as an Int64.
    /// </param>
    /// <remarks>
    /// <para>
    /// This is only a wrapper around other ConsoleDialog family methods; this routine may one day be turned into a ref
    /// method (if this console input system is made really generic), removing the need to pass 2 parameters. This has
    /// not been done in order to minimize disruption to the current codebase which uses these methods.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
    public static void PromptForValue
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        ref long value
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        value = InputInt64(promptText, value);
    }

    /// <summary>
    /// Prompts the console user for a string value, with a default value.
    /// </summary>
    /// <param name="promptText">
    /// Prompt text to show for the input.
    /// </param>
    /// <param name="value">
    /// Default value to use.
    /// </param>
    /// <remarks>
    /// <para>
    /// This is only a wrapper around other ConsoleDialog family methods; this routine may one day be turned into a ref
    /// method (if this console input system is made really generic), removing the need to pass 2 parameters. This has
    /// not been done in order to minimize disruption to the current codebase which uses these methods.
    /// </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
    public static void PromptForValue
    (
        [NotNull]
        [LocalizationRequired(true)]
        string promptText,
        [CanBeNull]
        ref string value
    )
    {
        Contract.Requires<ArgumentNullException>(promptText != null, "promptText");

        // A null value means no default, and then an empty line sets value to an empty string.
        value = InputString(promptText, value);
    }

    /// <summary>
    /// Gets or sets current indenting level.
    /// </summary>
    public static int IndentLevel { get; set; }
}

// ReSharper restore InconsistentNaming

}
