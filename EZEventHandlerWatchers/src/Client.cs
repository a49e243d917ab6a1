/*
 * Collects bytes received for one remote endpoint and remembers where each added chunk ended, so
 * that data can be taken one chunk at a time. AddData appends bytes and records the new total
 * length as a chunk end. GetDataLen reports the oldest chunk's length, and GetData removes bytes
 * and has ReIndex shift the recorded ends down. All three work under the same lock. Clients sort
 * by the counter given at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EZEventHandler.Watchers
{
    internal class Client : IComparable
    {
        private readonly object lockerLock = new object();

        /// <summary>
        /// Buffer lengths recorded after each AddData, in ascending order; each entry is a chunk
        /// end offset into Buffer.
        /// </summary>
        private readonly List<int> bufferIndex = new List<int>();

        private readonly long counter;

        public Client(string remoteEndPoint, DateTime connectedTime, long counter)
        {
            Buffer = new List<byte>();
            RemoteEndPoint = remoteEndPoint;
            ConnectedTime = connectedTime;
            this.counter = counter;
        }

        public List<byte> Buffer { get; set; }

        public DateTime ConnectedTime { get; set; }

        public bool MarkForDeletion { get; set; }

        public string RemoteEndPoint { get; set; }

        public void AddData(byte[] data)
        {
            lock (lockerLock)
            {
                Buffer.AddRange(data);
                bufferIndex.Add(Buffer.Count);
            }
        }

        /// <summary>
        /// Removes and returns count bytes starting at index; count is not an end index, and the
        /// chunk ends are then shifted by count.
        /// </summary>
        public byte[] GetData(int index, int count)
        {
            lock (lockerLock)
            {
                var returnvalue = Buffer.GetRange(index, count).ToArray();
                Buffer.RemoveRange(index, count);
                ReIndex(count);
                return returnvalue;
            }
        }

        private void ReIndex(int positionInBuffer)
        {

            // Entries at or below the removed length are dropped from the front, which relies on
            // the list being ascending, and the rest are shifted. Example: ends [3, 8]; removing 3
            // bytes drops the 3 and leaves [5], so the next chunk length is 5.
            int cleanIndexes = 0;
            for (var i = 0; i < bufferIndex.Count; i++)
            {
                if (bufferIndex[i] <= positionInBuffer)
                {
                    cleanIndexes++;
                }
            }

            bufferIndex.RemoveRange(0, cleanIndexes);
            for (var i = 0; i < bufferIndex.Count; i++)
            {
                bufferIndex[i] = bufferIndex[i] - positionInBuffer;
            }
        }

        /// <summary>
        /// Length of the oldest pending chunk, or the whole buffer when no chunk ends are recorded.
        /// </summary>
        public int GetDataLen()
        {
            lock (lockerLock)
            {
                if (bufferIndex.Count > 0)
                {
                    return bufferIndex[0];
                }

                return Buffer.Count;
            }
        }

        public bool WaitingMoreThen(TimeSpan timeSpan)
        {
            // Measured against local clock time.
            return DateTime.Now.Subtract(ConnectedTime) > timeSpan;
        }

        /// <summary>
        /// Orders clients by their construction counter; any object that is not a Client, null
        /// included, throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Client)
            {
                return counter.CompareTo(((Client)obj).counter);
            }
            throw new Exception("Not a Client object");
        }
    }
}
