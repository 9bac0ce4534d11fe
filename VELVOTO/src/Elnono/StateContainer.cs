/*
 * Empty MonoBehaviour; attaching it adds no behaviour of its own.
 */
using UnityEngine;

namespace Elnono
{
    public class StateContainer : MonoBehaviour
    {
       
    }
}
