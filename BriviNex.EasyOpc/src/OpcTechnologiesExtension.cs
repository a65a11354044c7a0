using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;

namespace BriviNex.EasyOpc
{
    #region +OpcTechnologiesExtension
    /// <summary>
    /// Provides extension methods for the <see cref="OpcTechnologies" /> enumeration.
    /// </summary>
    // Not #if'd 'cos we would have to copy this also for other platforms. Instead, just make it not COM visible.
    [ComVisible(false)]
    public static class OpcTechnologiesExtension
    {
        /// <summary>
        /// Gets the display text.
        /// </summary>
        /// <param name="technologies">OPC technologies</param>
        /// <returns></returns>
        [NotNull]
        public static string GetDisplayText(this OpcTechnologies technologies)
        {
            // None needs its own case, because no flag test below would match and the join would
            // give an empty string.
            if (technologies == OpcTechnologies.None)
                return "None";
            var list = new List<string>();
            // Each flag is tested on its own, so combined values list every name that is set,
            // joined by ", ". For example, Com together with Xml gives "OPC-COM, OPC-XML".
            if ((technologies & OpcTechnologies.Unknown) != OpcTechnologies.None)
                list.Add("Unknown");
            if ((technologies & OpcTechnologies.Com) != OpcTechnologies.None)
                list.Add("OPC-COM");
            if ((technologies & OpcTechnologies.Xml) != OpcTechnologies.None)
                list.Add("OPC-XML");
            // Bits outside these three flags add no name. A value made only of such bits gives an
            // empty string.
            return string.Join(", ", list);
        }
    }
    #endregion  // +OpcTechnologiesExtension
}
