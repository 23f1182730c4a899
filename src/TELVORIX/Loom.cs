using System;
using System.Collections.Generic;
using UnityEngine;

namespace TELVORIX
{
    /// <summary>
    /// Runs actions queued from Java callback threads on the main thread, in the next Update. The
    /// first queued action creates the Loom on its own GameObject.
    /// </summary>
    public class Loom : MonoBehaviour
    {
        private static Loom current;
        private static readonly List<Action> queued = new List<Action>();

        public static void QueueOnMainThread(Action action)
        {
            lock (queued)
            {
                if (current == null)
                {
                    current = new GameObject("Loom").AddComponent<Loom>();
                    DontDestroyOnLoad(current.gameObject);
                }
                queued.Add(action);
            }
        }

        void Update()
        {
            List<Action> actions;
            lock (queued)
            {
                actions = new List<Action>(queued);
                queued.Clear();
            }
            foreach (Action action in actions)
            {
                action();
            }
        }
    }
}
