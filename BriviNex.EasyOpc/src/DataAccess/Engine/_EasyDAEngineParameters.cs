/*
 * Declares the dual COM interface for the engine parameters class, so COM clients can reach the
 * members listed here. Object's members appear again because COM sees only the interface, and
 * DisplayString is made the default member through dispatch ID 0. No state lives in the interface;
 * every call reaches the implementing class.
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
    /// Interface corresponding to the <see cref="EasyDAEngineParameters"/> class, for COM clients.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains parameters that are perpetually shared among all instances of the OPC Data Access client object.")]
    [Guid("71060271-1D45-4D86-94E7-5A7AC86F5548")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
    public interface _EasyDAEngineParameters
    {
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Hash codes come from the implementing class and should agree with its Equals for
        /// instances that compare equal.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// The null annotations differ between getter and setter: null may be written, but reading
        /// always yields a string.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }
    }
}
