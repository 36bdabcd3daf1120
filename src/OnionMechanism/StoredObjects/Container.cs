using System;

namespace Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects
{
    /// <summary>
    /// Base of the containers that hold stored objects. Enumeration, count and serialization are
    /// declared by each container with its own content type.
    /// </summary>
    [Serializable]
    public abstract class Container
    {
    }
}
