/*
 * Keeps one static instance for each type argument T, stored by RegisterSingleton and read through
 * Instance; Instance logs an error when nothing is registered but still returns the stored
 * default, and a later RegisterSingleton call replaces the earlier instance.
 */
using UnityEngine;

public class BaseBehaviourSingleton <T> : BaseBehaviour  {

    static T _instance;

    #region Public

    public static T Instance
    {
        get
        {
            if (_instance == null)
                Debug.LogError("Singleton error! make sure you have a " + typeof(T).FullName + " in your scene");

            return _instance;
        }
    }

 
    public void RegisterSingleton(T instance)
    {
        _instance = instance;
    }
    #endregion
}
