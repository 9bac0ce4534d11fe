using UnityEngine;

namespace TorbeDor
{
	public class Singleton <T> : MonoBehaviour, ISingleton where T : class
	{
		private static T _instance;
		
		public static T Instance 
			{
				get 
				{
					// Stays null until a subclass calls RegisterSingleton; a later call replaces
					// it.
					return _instance;
				}
			}

		public string GetName() { return typeof(T).FullName;}

		/// Returns true if is initialized
		public bool WasInitialized() { return !(_instance == null);}

		//Register the Singleton - must call in subclasses OnAwake method!
		public void RegisterSingleton(T instance){ _instance = instance;}
	}
}
