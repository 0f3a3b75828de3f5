namespace RENSANEX.Common.Serialization.Core
{
    /// <summary>
    /// A node of the property graph that IPropertySerializer writes and IPropertyDeserializer reads.
    /// </summary>
    public abstract class Property
    {
    }
}
