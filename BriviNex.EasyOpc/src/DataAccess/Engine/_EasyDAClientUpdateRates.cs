/*
 * Declares the dual COM interface that exposes the update-rate hints class to COM clients. It
 * repeats Object's methods so COM callers can reach them, and makes DisplayString the default
 * member. The interface adds no logic; each call lands on the implementing class.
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
    /// Interface corresponding to the <see cref="EasyDAClientUpdateRates"/> class, for COM clients.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains \"hints\" for OPC update rates used when other explicit information is missing.")]
    [Guid("A7747CF0-7690-4596-9416-06FC94BB011A")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
    public interface _EasyDAClientUpdateRates
    {
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        string ToString();

        /// <summary>
        /// Whether two instances count as equal is decided by the implementing class's Equals, not
        /// by this declaration.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        Type GetType();

        /// <summary>
        /// Dispatch ID 0 marks the default member, read when a late-bound caller uses the object
        /// without naming a member.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// May be set to null but is declared never to read back as null.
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
