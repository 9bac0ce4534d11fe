using System;using System.Diagnostics;
using UnityEngine;

namespace TorbeDor
{
	/// <summary>
	/// Базовый интерфейс для синглтанов
	/// </summary>
	internal interface ISingleton
    {
        /// <summary>
        /// Get name of singleton
        /// </summary>
        /// <returns></returns>
        string GetName();

        /// <summary>
        /// On singleton was not initialized (typically, reseting)
        /// </summary>
        /// <returns></returns>
        bool WasInitialized();
	}
}
