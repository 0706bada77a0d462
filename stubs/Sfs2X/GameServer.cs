// Plain in-process stand-in of the game server (not rebuilt): it answers connect and login, keeps
// each request (command and params) for a test to read, and lets a test or a run push a server
// message that the client gets at its next ProcessEvents.
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

namespace Sfs2X
{
    public static class GameServer
    {
        public class Request
        {
            public string Command;
            public ISFSObject Params;
        }

        static readonly List<SmartFox> clients = new List<SmartFox>();

        public static readonly List<Request> Requests = new List<Request>();
        public static string Host { get; private set; }
        public static string Zone { get; private set; }
        public static string UserName { get; private set; }
        /// <summary>The answer to a JoinRoom request; when null, a room where the player sits alone as host.</summary>
        public static SFSObject JoinReply;

        public static void Reset()
        {
            foreach (SmartFox client in clients) client.IsConnected = false;
            clients.Clear();
            Requests.Clear();
            Host = Zone = UserName = null;
            JoinReply = null;
        }

        /// <summary>The params of the last request of that command, or null.</summary>
        public static ISFSObject Last(string command)
        {
            for (int i = Requests.Count - 1; i >= 0; i--) if (Requests[i].Command == command) return Requests[i].Params;
            return null;
        }

        /// <summary>A server message (extension response) to every connected client.</summary>
        public static void Push(string command, SFSObject parameters)
        {
            foreach (SmartFox client in clients)
                client.queue.Enqueue(new SFSEvent(SFSEvent.EXTENSION_RESPONSE, new Hashtable { { "cmd", command }, { "params", parameters } }));
        }

        static SFSObject NewRoom()
        {
            var room = new SFSObject();
            room.PutBool("IsCreate", true);
            room.PutInt("RoomType", 0);
            room.PutInt("IndexRoom", 0);
            room.PutLong("Money", 1000);
            room.PutInt("Time", 15);
            return room;
        }

        internal static void Connect(SmartFox client, ConfigData config)
        {
            bool ok = !string.IsNullOrEmpty(config.Host);
            Host = config.Host;
            if (ok) { clients.Add(client); client.IsConnected = true; }
            client.queue.Enqueue(new SFSEvent(SFSEvent.CONNECTION, new Hashtable { { "success", ok } }));
        }

        internal static void Disconnect(SmartFox client)
        {
            clients.Remove(client);
            client.IsConnected = false;
        }

        internal static void Receive(SmartFox client, IRequest request)
        {
            if (!client.IsConnected) return;
            if (request is LoginRequest login)
            {
                Zone = login.ZoneName;
                UserName = login.UserName;
                Requests.Add(new Request { Command = "login", Params = login.Parameters });
                client.queue.Enqueue(new SFSEvent(SFSEvent.LOGIN, new Hashtable { { "user", new User(login.UserName) }, { "data", new SFSObject() } }));
            }
            else if (request is ExtensionRequest ext)
            {
                Requests.Add(new Request { Command = ext.Command, Params = ext.Parameters });
                if (ext.Command == "JoinRoom") client.queue.Enqueue(new SFSEvent(SFSEvent.EXTENSION_RESPONSE, new Hashtable { { "cmd", "JoinRoom" }, { "params", JoinReply ?? NewRoom() } }));
            }
        }
    }
}
