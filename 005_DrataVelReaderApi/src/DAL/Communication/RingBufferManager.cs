using System;

namespace DrataVel.Reader.Api.DAL.Communication
{
    /// <summary>
    /// Fixed-size ring of received bytes. Writers append at the back; the frame parser peeks with
    /// the indexer and ReadBuffer and consumes with Clear. Not thread-safe: callers hold
    /// lockReceiveBuffer.
    /// </summary>
    public class RingBufferManager
    {
        private byte[] buffer;
        private int dataStart;
        private int dataCount;

        public RingBufferManager(int bufferSize)
        {
            buffer = new byte[bufferSize];
        }

        /// <summary>
        /// Bytes held.
        /// </summary>
        public int DataCount
        {
            get { return dataCount; }
        }

        /// <summary>
        /// The byte at offset index from the front, without consuming it.
        /// </summary>
        public byte this[int index]
        {
            get
            {
                if (index < 0 || index >= dataCount)
                {
                    throw new ArgumentOutOfRangeException("index");
                }
                return buffer[(dataStart + index) % buffer.Length];
            }
        }

        /// <summary>
        /// Appends count bytes of data from offset. Data that does not fit is refused.
        /// </summary>
        public void WriteBuffer(byte[] data, int offset, int count)
        {
            if (count > buffer.Length - dataCount)
            {
                throw new ArgumentException("ring buffer full.");
            }
            int end = (dataStart + dataCount) % buffer.Length;
            int first = Math.Min(count, buffer.Length - end);
            Array.Copy(data, offset, buffer, end, first);
            Array.Copy(data, offset + first, buffer, 0, count - first);
            dataCount += count;
        }

        /// <summary>
        /// Copies the first count bytes into target at offset. The bytes stay in the buffer.
        /// </summary>
        public void ReadBuffer(byte[] target, int offset, int count)
        {
            if (count > dataCount)
            {
                throw new ArgumentException("not enough data.");
            }
            int first = Math.Min(count, buffer.Length - dataStart);
            Array.Copy(buffer, dataStart, target, offset, first);
            Array.Copy(buffer, 0, target, offset + first, count - first);
        }

        /// <summary>
        /// Drops the first count bytes (all of them if fewer are held).
        /// </summary>
        public void Clear(int count)
        {
            if (count >= dataCount)
            {
                dataStart = 0;
                dataCount = 0;
                return;
            }
            dataStart = (dataStart + count) % buffer.Length;
            dataCount -= count;
        }
    }
}
