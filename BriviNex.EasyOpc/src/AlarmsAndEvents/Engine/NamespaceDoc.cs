namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    /// <summary>
    /// <para>
    /// Provides a managed low-level client-side OPC component for communicating with OPC A&amp;E servers.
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
