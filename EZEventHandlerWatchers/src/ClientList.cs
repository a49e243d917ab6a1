/*
 * A list of clients with two queries: Clean drops every client that is marked for deletion and has
 * an empty buffer, and GetClient returns the first client whose endpoint string matches, or null.
 */
using System;
using System.Collections.Generic;

namespace EZEventHandler.Watchers
{
    internal class ClientList : List<Client>
    {

        public void Clean()
        {
            RemoveAll(ReadyToRemove());
        }

        public Client GetClient(string remoteEndPoint)
        {
            return Find(RemoteEndPointEquals(remoteEndPoint));
        }

        private static Predicate<Client> ReadyToRemove()
        {
            return item => item.MarkForDeletion && item.Buffer.Count == 0;
        }

        private static Predicate<Client> RemoteEndPointEquals(string remoteEndPoint)
        {
            return item => item.RemoteEndPoint == remoteEndPoint;
        }
    }
}
