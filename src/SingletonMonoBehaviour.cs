/*
 * Gives each MonoBehaviour subclass one static instance. Awake registers the newest one, Instance
 * falls back to a scene search, and Destroy removes it.
 */
using UnityEngine;
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance;
    public static T Instance
    {
        get
        {
            // Unity's == treats destroyed objects as null, so a destroyed instance is searched for
            // again.
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
            }

            return m_Instance;
        }
    }

    protected virtual void Awake()
    {
        m_Instance = this as T;
    }

    public static T Get()
    {
        return Instance;
    }

    public static void Destroy()
    {
        if (m_Instance != null)
        {
            Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
    }
}
