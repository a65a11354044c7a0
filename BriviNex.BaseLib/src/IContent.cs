namespace BriviNex.BaseLib
{
    /// <summary>
    /// The facet interface of a content (a user interface part) that presents an object.
    /// </summary>
    public interface IContent
    {
    }
}
