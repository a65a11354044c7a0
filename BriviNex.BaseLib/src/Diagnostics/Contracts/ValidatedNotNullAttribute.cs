namespace System.Diagnostics.Contracts
{
    /// <summary>
    /// Tells code analysis that the marked parameter is checked for null by the method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ValidatedNotNullAttribute : Attribute
    {
    }
}
