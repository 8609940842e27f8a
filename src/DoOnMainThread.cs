/*
 * Lets code on any thread queue actions. Every Update of an active instance then runs them on the
 * main thread, emptying the queue each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System;

public class DoOnMainThread : MonoBehaviour
{
    public static readonly ConcurrentQueue<Action> ExecuteOnMainThread = new ConcurrentQueue<Action>();
    public virtual void Update()
    {
        // dispatch stuff on main thread
        Action action;
        while (ExecuteOnMainThread.TryDequeue(out action))
        {
            action.Invoke();
        }
    }
}
