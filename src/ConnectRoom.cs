using UnityEngine;
using Sfs2X.Core;
using Sfs2X.Entities.Data;

/// <summary>
/// The step between home and a table: asks the game server for a room of GameConfig.GameKind, keeps
/// the room it gives as SmartFoxConnection.PersistentData and loads that kind's table.
/// </summary>
public class ConnectRoom : MonoBehaviour
{
    // Game kinds as GameResultModel numbers them; Catte and TaiXiu follow.
    static string[] tableScenes = { "", "GameTLMN", "GamePhom", "GameMauBinh", "GameCao", "GameXiPe", "GameCatte", "GameTaiXiu" };

    void Start()
    {
        SmartFoxConnection.Connection.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        SFSObject data = new SFSObject();
        data.PutInt("GameKind", GameConfig.GameKind);
        SmartFoxConnection.SendReadyMsg(data, "JoinRoom");
    }

    void OnExtensionResponse(BaseEvent evt)
    {
        if (evt.Params["cmd"] as string != "JoinRoom")
        {
            return;
        }
        SmartFoxConnection.Connection.RemoveEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        SmartFoxConnection.PersistentData = evt.Params["params"] as ISFSObject;
        Application.LoadLevel(tableScenes[GameConfig.GameKind]);
    }
}
