/*
 * The message table of one connection: message id -> usercmd class and handler. The game and the
 * team connection each have their own (their ids overlap); NetworkUpdater fills them. Locked,
 * because the receive thread looks ids up.
 */
using System;
using System.Collections.Generic;

namespace UnityNetwork
{
    public class MessageData
    {
        private readonly Dictionary<int, KeyValuePair<Type, Action<object>>> _table = new Dictionary<int, KeyValuePair<Type, Action<object>>>();

        public void Reg<T>(int msgId, Action<T> handler)
        {
            lock (_table)
            {
                _table[msgId] = new KeyValuePair<Type, Action<object>>(typeof(T), msg => handler((T)msg));
            }
        }

        public bool TryGet(int msgId, out Type type, out Action<object> handler)
        {
            lock (_table)
            {
                KeyValuePair<Type, Action<object>> entry;
                bool found = _table.TryGetValue(msgId, out entry);
                type = entry.Key;
                handler = entry.Value;
                return found;
            }
        }
    }
}
