using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
    /// <summary>
    /// The last scroll deltas, at most capacity of them; the oldest goes when a new one comes. Their
    /// average drives the inertia scroll, which stops once it is too small to move the view.
    /// </summary>
    public class FixedScrollQueue
    {
        const float minInertia = 0.001f;

        private Queue<float> history = new Queue<float>();
        private int capacity;

        public FixedScrollQueue(int capacity)
        {
            this.capacity = capacity;
        }

        public void EnqueueFloat(float value)
        {
            history.Enqueue(value);

            while (history.Count > capacity)
            {
                history.Dequeue();
            }
        }

        public bool HasScrollHistory()
        {
            return history.Count > 0 && Mathf.Abs(AverageInertia()) >= minInertia;
        }

        public float AverageInertia()
        {
            float sum = 0;
            foreach (float value in history)
            {
                sum += value;
            }

            return history.Count > 0 ? sum / history.Count : 0;
        }

        public void Clear()
        {
            history.Clear();
        }
    }
}
