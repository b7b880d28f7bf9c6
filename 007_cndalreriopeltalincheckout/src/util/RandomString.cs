/*
 * Builds strings of a requested length by drawing each character independently and uniformly from
 * a copy of the constructor's characters, using one Random per instance. With an empty container,
 * any positive length throws IndexOutOfRangeException.
 */
using System;

namespace cn.dalrerio.peltalin.checkout.util
{
    public class RandomString
    {
        private char[] symbols;

        private readonly Random random = new Random();

        public RandomString(string container)
        {
            symbols = new char[container.Length];

            for (int idx = 0; idx < container.Length; ++idx)
            {
                symbols[idx] = container[idx];
            }
        }

        public virtual string nextString(int length)
        {
            char[] buf = new char[length];

            for (int idx = 0; idx < length; ++idx)
            {
                buf[idx] = symbols[random.Next(symbols.Length)];
            }

            return new string(buf);
        }
    }
}
