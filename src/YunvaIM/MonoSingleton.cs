/*
 * Gives each subclass T one shared component: the getter reuses a cached or scene object, or else
 * builds a new GameObject holding T and calls Init.
 */
using UnityEngine;

namespace YunvaIM
{
	public abstract class MonoSingleton<T> : MonoBehaviour
		where T :  MonoSingleton<T>{

		private static T m_Instance;

        private static bool isPlaying = true;
		public static T instance
		{
			get {

                // After OnApplicationQuit this stays false, so the getter returns null instead of
                // creating a new object.
                if (!isPlaying)
                {
                    return null;
                }

				if(m_Instance == null)
				{
					m_Instance = FindObjectOfType(typeof(T)) as T;
					
					if( m_Instance == null )
					{
						m_Instance = new GameObject("Singleton of " + typeof(T).ToString(), typeof(T)).GetComponent<T>();
						m_Instance.Init();
					}
				}
				return m_Instance; 
			}
		}
		
		void Awake()
		{
			// The first instance to wake is kept, and later ones do not replace it.
			if (m_Instance == null) 
			{
				m_Instance = this as T;
			}
		}

        public void Create()
        {
        }
		
		public virtual void Init()
		{
		}
		

		void OnApplicationQuit()
		{
			m_Instance = null;
            isPlaying = false;
		}
	}
}
