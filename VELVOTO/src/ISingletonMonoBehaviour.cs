using System;using System.Diagnostics;
using UnityEngine;

/// <summary>
/// Интерфейс для MonoбЕГавиаров. Используется в сборщике тестбеда
/// </summary>
internal interface ISingletonMonoBehaviour
{
	// Используется для выделения простых синглтонов, не зависящих от разработчика.
	// Все  бехавиры разработчика (т.е. у которых этот флаг false) инициализируются 
	// после установления глобального синглтона, для возможности использования глобального синглтона в них
	// Пример: IDalvarenRegisters и ContentBundleExplorer - два глобальных синглтона, на которые ссылаются из 
	// разработческих бихавиров,используя глобальные множества в сборке Assembly-CSharp
	bool isSingletonObject{ get; }
}
