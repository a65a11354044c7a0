namespace BriviNex.BaseLib.IdentityModel
{
    /// <summary>
    /// <para>
    /// The namespace <see cref="N:BriviNex.BaseLib.IdentityModel"/> (<c>BriviNex.BaseLibExtensions</c> assembly) contains classes
    /// that provide identity model classes and services. It contains identity helper classes that are used internally
    /// by the .NET framework to create role-based security permissions, and to publish a security identity. </para>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
