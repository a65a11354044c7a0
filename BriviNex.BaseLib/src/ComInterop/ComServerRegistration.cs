using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.ComInterop
{
    /// <summary>
    /// Structure containing information used for registration of a COM server.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.442.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class ComServerRegistration
    {
        /// <summary>
        /// Application Id to be registered as a class (CLSID) subkey value.
        /// </summary>
        public Guid AppId { get; set; }

        /// <summary>
        /// Path to be registered for the LocalServer32 sub-key of the class (CLSID).
        /// </summary>
        [CanBeNull]
        public string LocalServer32 { get; set; }
    }
}
