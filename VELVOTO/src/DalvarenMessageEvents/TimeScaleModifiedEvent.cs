/*
 * Message reporting a time-scale change, with a flag saying whether slow motion was switched on.
 */
using TorbeDor;
using UnityEngine;

namespace DalvarenMessageEvents
{
    public class TimeScaleModifiedEvent : DalvarenMessage
    {
        public bool isSlowMoActivated;

        public TimeScaleModifiedEvent(bool slowMotionActivated)
        {
            isSlowMoActivated = slowMotionActivated;
        }
    }
}
