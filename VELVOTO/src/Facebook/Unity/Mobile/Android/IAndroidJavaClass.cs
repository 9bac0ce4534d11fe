using UnityEngine;

namespace Facebook.Unity.Mobile.Android {
    // Interface to wrap static calls to java, this allows us to provide a mock
    // of this so that we can mock out android logic for testing
    internal interface IAndroidJavaClass {
        /// <summary>
        /// This overload takes no arguments. A call that needs both arguments and a return value
        /// has no overload here.
        /// </summary>
        T CallStatic<T>(string methodName);

        void CallStatic(string methodName, params object[] args);
    }
}
