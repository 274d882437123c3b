/// <summary>
/// Holds on to an object that may go away while it is held, as an AudioObject does once its sound
/// has played: Get gives the object while it still exists and null once it has been destroyed.
/// </summary>
public class PoolableReference<T> where T : UnityEngine.Object
{
    private T m_Reference;

    public PoolableReference(T reference)
    {
        m_Reference = reference;
    }

    public T Get()
    {
        // A destroyed engine object compares equal to null.
        if (m_Reference == null)
            return null;
        return m_Reference;
    }
}
