/*
 * Declares the dual COM interface through which COM clients reach the client parameters class.
 * Object's own methods are declared again because a COM caller sees only what the interface lists,
 * and the Guid fixes the identity such callers bind to. The interface holds no state or code; the
 * implementing class supplies all behaviour and the rules on values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// Interface corresponding to the <see cref="EasyDAClientParameters"/> class, for COM clients.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains parameters that influence operations that target a specific OPC server a whole.")]
    [Guid("1D8005FE-4A27-4E80-AC16-71EEE0E59528")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
    public interface _EasyDAClientParameters
    {
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// Dispatch ID 0 makes this the default member, so a late-bound COM caller that uses the
        /// object as a plain value gets this string.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// The getter is declared never to return null while the setter accepts null, so a caller
        /// cannot expect to read back a null it wrote.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// An int with no range stated here; the implementing class decides which values it
        /// accepts.
        /// </summary>
        int ExecutionContext
        {
            [Description("Indicates execution contexts in which the OPC server object is to be run.")]
            get;
            set;
        }
    }
}
