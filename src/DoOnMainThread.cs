using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Runs queued actions in Update so callbacks from other threads can touch Unity objects.
/// </summary>
public class DoOnMainThread : MonoBehaviour
{
    public static readonly Queue<Action> ExecuteOnMainThread = new Queue<Action>();
    public virtual void Update()
    {
        // dispatch stuff on main thread
        while (true)
        {
            Action action;
            lock (ExecuteOnMainThread)
            {
                if (ExecuteOnMainThread.Count == 0) break;
                action = ExecuteOnMainThread.Dequeue();
            }
            action.Invoke();
        }
    }
}
