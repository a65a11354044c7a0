namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{
    /// <summary>
    /// <para>
    /// Provides infrastructure for establishing a "live" mapping between a server address space and
    /// a System.ComponentModel container.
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
