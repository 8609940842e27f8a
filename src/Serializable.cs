/// <summary>
/// Base class of the parameter and result classes that Serializer writes and reads.
/// </summary>
public class Serializable
{
}
