namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace
{
    /// <summary>
    /// <para>
    /// Provides testable access to a server-side address space exposing the individual nodes
    /// as System.ComponentModel components.
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    /// Testing: This namespace has no NUnit tests.
    /// </para>
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
