// Stand-in for the SDK's main-thread dispatchers (ByteDance.Union): an action is queued and run
// by the engine stand-in on a later frame.
using System;
using UnityEngine;

namespace ByteDance.Union
{
    public static class UnityDispatcher
    {
        public static void PostTask(Action task)
        {
            EngineLoop.Post(task, 0);
        }
    }

    public static class UnitThreadUtil
    {
        public static void QueueOnMainThread(Action action, float delay)
        {
            EngineLoop.Post(action, delay);
        }
    }
}
