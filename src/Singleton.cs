/// <summary>
/// Shares one T per type argument, built by a nested static initializer.
/// </summary>
public class Singleton<T> where T : new()
{
    class SingletonCreator
    {
        internal static readonly T instance = new T();
    }

    public static T Get()
    {
        return SingletonCreator.instance;
    }
}
