namespace BriviNex.BaseLib
{
    /// <summary>
    /// An enumeration without members, whose zero value stands for no value of any enumeration.
    /// </summary>
    public enum EmptyEnumeration
    {
    }
}
