/*
 * Keeps a lock-guarded registry of running discount contexts so a calculation can be cancelled
 * from outside. Contexts are added once each, and stopping sets IsStopCalculate on the context and
 * drops it from the registry.
 */
using System;
using System.Collections.Generic;
using cn.dalrerio.peltalin.checkout.vo;

namespace cn.dalrerio.peltalin.checkout.discount
{
    public class DiscountController
    {
        private readonly List<DiscountContext> contexts = new List<DiscountContext>();

        private DiscountController()
        {
        }

        public static DiscountController Instance { get; } = new DiscountController();

        public void AddContext(DiscountContext context)
        {
            lock (contexts)
            {
                if (!contexts.Contains(context))
                {
                    contexts.Add(context);
                }
            }
        }

        public void RemoveContext(DiscountContext context)
        {
            lock (contexts)
            {
                contexts.Remove(context);
            }
        }

        /// <summary>
        /// Walks from the end and stops only the first matching context it finds, leaving any other
        /// context with the same session id registered.
        /// </summary>
        public void StopBySessionId(long sessionId)
        {
            lock (contexts)
            {
                for(int i = contexts.Count - 1; i >= 0; i--)
                {
                    DiscountContext context = contexts[i];
                    if(context.SessionId == sessionId)
                    {
                        context.IsStopCalculate = true;
                        contexts.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Flags every registered context before clearing the list, all under the same lock.
        /// </summary>
        public void StopAll()
        {
            lock (contexts)
            {
                foreach(DiscountContext context in contexts)
                {
                    context.IsStopCalculate = true;
                }
                contexts.Clear();
            }
        }
    }
}
