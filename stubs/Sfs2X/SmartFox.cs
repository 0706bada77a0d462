// Replacement of the SmartFox client API: the client (event listeners, Connect, login, Send,
// ProcessEvents delivering queued events on the caller's thread, Disconnect), its events and
// requests. It talks to the in-process game-server stand-in (GameServer).
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    public class SmartFox
    {
        readonly Dictionary<string, EventListenerDelegate> listeners = new Dictionary<string, EventListenerDelegate>();
        internal readonly Queue<BaseEvent> queue = new Queue<BaseEvent>();

        public bool IsConnected { get; internal set; }

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            listeners.TryGetValue(eventType, out EventListenerDelegate old);
            listeners[eventType] = old + listener;
        }

        public void RemoveEventListener(string eventType, EventListenerDelegate listener)
        {
            if (listeners.TryGetValue(eventType, out EventListenerDelegate old)) listeners[eventType] = old - listener;
        }

        public void Connect(ConfigData config) { GameServer.Connect(this, config); }

        public void Send(IRequest request) { GameServer.Receive(this, request); }

        public void Disconnect()
        {
            if (!IsConnected) return;
            GameServer.Disconnect(this);
            queue.Enqueue(new SFSEvent(SFSEvent.CONNECTION_LOST, new Hashtable { { "reason", "manual" } }));
        }

        public void ProcessEvents()
        {
            while (queue.Count > 0)
            {
                BaseEvent evt = queue.Dequeue();
                if (listeners.TryGetValue(evt.Type, out EventListenerDelegate listener)) listener?.Invoke(evt);
            }
        }
    }
}

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public BaseEvent(string type, IDictionary args) { Type = type; Params = args; }
        public string Type { get; private set; }
        public IDictionary Params { get; private set; }
    }

    public class SFSEvent : BaseEvent
    {
        public const string CONNECTION = "connection";
        public const string CONNECTION_LOST = "connectionLost";
        public const string LOGIN = "login";
        public const string LOGIN_ERROR = "loginError";
        public const string EXTENSION_RESPONSE = "extensionResponse";

        public SFSEvent(string type, IDictionary args) : base(type, args) { }
    }
}

namespace Sfs2X.Requests
{
    public interface IRequest { }

    public class ExtensionRequest : IRequest
    {
        public ExtensionRequest(string extCmd, ISFSObject parameters) { Command = extCmd; Parameters = parameters; }
        public string Command { get; private set; }
        public ISFSObject Parameters { get; private set; }
    }

    public class LoginRequest : IRequest
    {
        /// <summary>
        /// The password argument is dropped in this stub and never stored, while the real
        /// LoginRequest sends it to the server with the user name and zone.
        /// </summary>
        public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters)
        {
            UserName = userName; ZoneName = zoneName; Parameters = parameters;
        }
        public string UserName { get; private set; }
        public string ZoneName { get; private set; }
        public ISFSObject Parameters { get; private set; }
    }
}

namespace Sfs2X.Util
{
    public class ConfigData
    {
        public string Host { get; set; }
        public int Port { get; set; } = 9933;
        public string Zone { get; set; }
    }
}

namespace Sfs2X.Entities
{
    public class User
    {
        public User(string name) { Name = name; }
        public string Name { get; private set; }
    }
}

namespace Sfs2X.Logging
{
    public enum LogLevel { DEBUG, INFO, WARN, ERROR }
}
