namespace BriviNex.BaseLib.Console
{
    /// <summary>
    /// <para>
    /// The namespace <see cref="N:BriviNex.BaseLib.Console"/> (<c>BriviNex.BaseLibExtensions</c> assembly) provides
    /// static broker methods and interactive tester classes for common .NET Framework tasks. </para>
    /// <para>
    /// Broker methods are methods with names starting with <c>Broker</c>.
    /// They offer a simple interface intended to be used from Tera Term (ActiveConsole) macros.
    /// </para>
    /// <para>
    /// Testers are classes with names ending <c>Tester</c>. They provide an interactive interface
    /// for testing features of corresponding classes, and also as a building block of broker methods.
    /// </para>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
