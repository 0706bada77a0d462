using UnityEngine;
using Sfs2X;
using Sfs2X.Core;

/// <summary>
/// Base of every table: listens for the game server's extension responses on the SmartFox
/// connection and delivers them each frame.
/// </summary>
public class GameManager : MonoBehaviour
{
    protected SmartFox sfConnectObj;

    protected void CreateSFS()
    {
        sfConnectObj = SmartFoxConnection.Connection;
        sfConnectObj.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
    }

    protected void RemoveListenerSFS()
    {
        if (sfConnectObj != null)
        {
            sfConnectObj.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        }
    }

    protected virtual void OnExtensionResponse(BaseEvent evt)
    {
    }

    void Update()
    {
        if (sfConnectObj != null)
        {
            sfConnectObj.ProcessEvents();
        }
    }

    void OnDestroy()
    {
        RemoveListenerSFS();
    }
}
