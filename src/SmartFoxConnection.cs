using UnityEngine;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

/// <summary>
/// The one SmartFox connection of the run, the room data handed from the room step to a table,
/// and the sender of extension requests. Lives across scenes and delivers the server's events.
/// </summary>
public class SmartFoxConnection : MonoBehaviour
{
    public static SmartFox Connection;
    public static ISFSObject PersistentData;

    void Update()
    {
        if (Connection != null)
        {
            Connection.ProcessEvents();
        }
    }

    /// <summary>
    /// Connects to ServerDefine.SERVER_NAME, then logs in to ServerDefine.ZONE with Utility.DataUser.
    /// </summary>
    public static void Connect()
    {
        if (Connection != null && Connection.IsConnected)
        {
            Connection.Disconnect();
        }
        Connection = new SmartFox();
        Connection.AddEventListener(SFSEvent.CONNECTION, OnConnection);
        Connection.Connect(new ConfigData { Host = ServerDefine.SERVER_NAME, Zone = ServerDefine.ZONE });
    }

    static void OnConnection(BaseEvent evt)
    {
        if ((bool)evt.Params["success"])
        {
            Connection.Send(new LoginRequest(Utility.DataUser.GetUtfString("IdUser"), string.Empty, ServerDefine.ZONE, Utility.DataUser));
        }
        else
        {
            Debug.Log("SmartFox connection failed: " + ServerDefine.SERVER_NAME);
        }
    }

    public static void SendReadyMsg(ISFSObject data, string cmd)
    {
        Connection.Send(new ExtensionRequest(cmd, data));
    }
}
