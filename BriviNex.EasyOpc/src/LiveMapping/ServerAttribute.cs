using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.LiveMapping
{
    #region +ServerAttribute
    /// <summary>
    /// Contains information on which server a type will access.
    /// </summary>
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class ServerAttribute : Attribute
    {
        /// <summary>
        /// Default value for the <see cref="MachineName"/> property.
        /// </summary>
        public const string DefaultMachineName = "";
        /// <summary>
        /// Default value for the <see cref="ServerClass"/> property.
        /// </summary>
        public const string DefaultServerClass = "";
        /// <summary>
        /// Default value for the <see cref="UrlString"/> property.
        /// </summary>
        public const string DefaultUrlString = "opcda:";

        /// <summary>
        /// Initializes a new instance of this type.
        /// </summary>
        public ServerAttribute()
        {
            // Unless a mapped member sets them, the machine name and server class stay empty and
            // the URL is only the scheme "opcda:". Any property may later be set to null.
            MachineName = DefaultMachineName;
            ServerClass = DefaultServerClass;
            UrlString = DefaultUrlString;
        }

        /// <summary>
        /// Gets or sets the machine name of the server.
        /// </summary>
        [CanBeNull]
        public string MachineName { get; set; }
        /// <summary>
        /// Gets or sets the program ID or Class ID of the server.
        /// </summary>
        [CanBeNull]
        public string ServerClass { get; set; }
        /// <summary>
        /// Gets or sets the URL string of the server.
        /// </summary>
        [CanBeNull]
        public string UrlString { get; set; }
    }
    #endregion  // +ServerAttribute
}
