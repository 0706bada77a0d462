/*
 * Button handlers for the room screen. Each handler turns a user action into a server request
 * through CaoSFSRequest, checked against the static GameCao.gameState: starting a game and kicking
 * are sent only while the state is not Started, and flipping all cards only while it is. Leaving
 * during a game opens a confirmation box that CloseBoxExit either confirms or shrinks away;
 * outside a game the player leaves at once. ShowBoxInfoPlayer stores the selected player's id,
 * which Kick, AddFriend and DeleteFriend then act on, so it has to run first.
 */
using UnityEngine;
using B_ConnectServer.ConnectFox;

public class CaoController : MonoBehaviour {
    
    public GameCao gameCao;

    public GameObject boxLeaveRoom;
    public GameObject boxInfoPlayer;
    public GameObject btnKick;
    public GameObject btnAddFriend;
    private string idPlayerInfo;
    
    public void Ready()
    {
        CaoSFSRequest.SendReady(GameCao.myOrder);
    }

    public void StartGame()
    {
        if (GameCao.gameState != GameState.Started)
        {
            CaoSFSRequest.SendStartGame();
        }
    }
    public void FlipAllCard()
    {
        if (GameCao.gameState == GameState.Started)
        {
            CaoSFSRequest.SendFlipAllCard();
        }
    }  

    public void ShowBoxExit()
    {      
        if (GameCao.gameState == GameState.Started)
        {
            this.boxLeaveRoom.SetActive(true);
            this.boxLeaveRoom.transform.localPosition = new Vector3();
            // Scale starts at zero so the ScaleTo tween grows the box from nothing to full size
            // over one second.
            this.boxLeaveRoom.transform.localScale = new Vector3();          
            iTween.ScaleTo(this.boxLeaveRoom, new Vector3(1, 1, 1), 1);           
        }
        else
        {
            this.CloseBoxExit(true);
        }   
    }
    public void CloseBoxExit(bool isExit)
    {
        if (isExit == true)
        {
            this.LeaveRoom();
        }
        else
        {
            this.boxLeaveRoom.transform.localPosition = new Vector3();
            this.boxLeaveRoom.transform.localScale = new Vector3(1, 1, 1); ;
            // The box shrinks to zero over one second, and HideObj is given the same one-second
            // span.
            iTween.ScaleTo(this.boxLeaveRoom, new Vector3(0, 0, 0), 1);
            NoticeManager.instance.HideObj(this.boxLeaveRoom, 1);
        }      
    }
    public void LeaveRoom()
    {
        CaoSFSRequest.SendLeaveRoom(GameConfig.User.IdUser);
        // The leave request is sent before the loading routine switches to the ConnectRoom scene.
        LoadingController.instance.StartCoroutine(LoadingController.instance.Loading("ConnectRoom"));
    }

    public void ShowBoxInfoPlayer(int iPlayer)
    {
        this.idPlayerInfo = this.gameCao.objPlayers[iPlayer].IdUser;
        this.gameCao.prefabInviteJoinRoom.GetInfoPlayerInGame(this.idPlayerInfo);
       
        // Only the host gets a clickable kick button; every other player sees it disabled.
        if (GameCao.myOrder == this.gameCao.OrderHost)
        {
            this.btnKick.GetComponent<UnityEngine.UI.Button>().interactable = true;          
        }
        else
        {
            this.btnKick.GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
    }
    public void Kick()
    {
        if (GameCao.gameState != GameState.Started)
        {
            // Kicking reuses the leave-room request, passing the selected player's id instead of
            // our own.
            CaoSFSRequest.SendLeaveRoom(idPlayerInfo);
        }
    }
    public void AddFriend()
    {
        this.gameCao.prefabInviteJoinRoom.OnClickAddFriend(this.idPlayerInfo);
    }
    public void DeleteFriend()
    {
        this.gameCao.prefabInviteJoinRoom.DeleteFriend(this.idPlayerInfo);
    }
    public void Buzz()
    {
        CaoSFSRequest.SendBuzz();
    }
}
