/*
 * Lazy single instance of T: Singleton<X>.Instance and X.Instance give the same object. A subclass
 * may set sInstance to null so that the next access creates a fresh one.
 */
public class Singleton<T> where T : new()
{
    protected static T sInstance;

    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new T();
            }
            return sInstance;
        }
    }
}
