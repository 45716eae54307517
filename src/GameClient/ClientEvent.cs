/*
 * Reorders numbered server replies so that their callbacks run strictly in msgIndex order. Each
 * reply is wrapped in a ClientEvent that carries its index. PushEvent rejects a missing, stale or
 * repeated index through failCallBack. Otherwise it stores the event, sorts the list in descending
 * index order and drains it. HandleEvent pops from the end of the list while the smallest pending
 * index equals the next expected one, so a gap holds back later replies until the missing one
 * arrives. _index and eventList are the shared state, and Clear resets both.
 */
using UnityEngine;
using SimpleJson;
using _System = System;
using System.Collections.Generic;

namespace GameClient
{
    public class ClientEvent
    {
        public int index;
        public JsonObject json;
        public System.Action<JsonObject> callBack;

        public ClientEvent(JsonObject _json, System.Action<JsonObject> _callback)
        {
            json = _json;
            callBack = _callback;
            if (json != null && json.ContainsKey(ServerInfoData.MSGINDEX))
            {
                // Throws if msgIndex is not numeric.
                index = _System.Convert.ToInt32(json[ServerInfoData.MSGINDEX]);
            }
            else
            {
                // -1 marks a message with no index, and PushEvent always rejects it.
                index = -1;
            }
        }

        public void DealCallBack()
        {
            if (callBack != null)
            {
                callBack(json);
            }
        }
    }

    public class ClientEventHandler
    {
        public int _index;
        public System.Action<JsonObject> failCallBack;
        public List<ClientEvent> eventList = new List<ClientEvent>();

        public ClientEventHandler(System.Action<JsonObject> _failBack)
        {
            _index = 0;
            failCallBack = _failBack;
        }

        public void HandleEvent()
        {
            ClientEvent _event = null;
            // Example: _index is 0 and index 1 is already pending. When 0 arrives, callbacks run
            // for 0 and then 1, and _index ends at 2.
            while ((_event = PopEvent(_index)) != null)
            {
                _event.DealCallBack();
                ++_index;
            }
        }

        public void PushEvent(JsonObject msg, System.Action<JsonObject> callBack)
        {
            ClientEvent _event = new ClientEvent(msg, callBack);
            if (_event.index == -1 || _event.index < _index || eventList.Exists(e => e.index == _event.index))
            {
                Debug.LogError("服务器返回错误");
                if (failCallBack != null)
                {
                    failCallBack(msg);
                }
            }
            else
            {
                eventList.Add(_event);
                SortEventList();
            }
            HandleEvent();
        }

        public ClientEvent PopEvent(int eventIndex)
        {
            int _count = eventList.Count;
            if (_count <= 0)
            {
                return null;
            }
            else if (eventList[_count - 1].index == eventIndex)
            {
                ClientEvent _event = eventList[_count - 1];
                eventList.RemoveAt(_count - 1);
                return _event;
            }

            return null;
        }

        public void SortEventList()
        {
            eventList.Sort(delegate (ClientEvent lhs, ClientEvent rhs)
            {
                if (lhs == rhs)
                {
                    return 0;
                }

                // Descending order puts the smallest index last, where PopEvent looks. PushEvent
                // keeps duplicate indices out, so two distinct events never need to compare as
                // equal here.
                return lhs.index < rhs.index ? 1 : -1;
            });
        }

        public void Clear()
        {
            _index = 0;
            eventList.Clear();
        }
    }
}
