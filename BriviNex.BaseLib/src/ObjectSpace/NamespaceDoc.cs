namespace BriviNex.BaseLib.ObjectSpace
{
    #region Namespace Comment

    /// <namespacedoc>
    /// <summary>
    /// Object space provides means to <see cref="IIdentifierCollection">enumerate</see> various objects
    /// exposed by various implementations of object space providers.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Object spaces in .NET such as <a href="http://msdn.microsoft.com/en-us/library/aa369222(vs.85).aspx">ADSI</a>
    /// and <a href="http://msdn.microsoft.com/en-us/library/windows/desktop/ms677009(v=vs.85).aspx">EventLog</a>
    /// implicitly provide the possibility to enumerate objects available for the application.
    /// <b>MetaObjects</b> library defines means how to convert an object space implementation to a generic
    /// implementation IObjectSpace, so that all those classes can be covered by logic implemented
    /// in <see cref="BriviNex.BaseLib.ObjectSpace"/>.
    /// </para>
    /// <para>
    /// The ultimate goal of this namespace is to provide means for applications that naturally
    /// work with those objects (such as the OPC Scout application) to "explore" them in generic way.
    /// </para>
 	/// <para style="font-style: italic; font-size: small;">
    /// (This documentation has been <a href="http://en.wikipedia.org/wiki/Machine-generated">machine-generated</a>.)
    /// </para>
    /// </remarks>
    /// <seealso cref="IObjectSpace"/>
    /// <seealso cref="IIdentifierCollection"/>
    /// </namespacedoc>

    #endregion

    class NamespaceDoc {}
}
