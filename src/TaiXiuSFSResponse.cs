/*
 * Applies server commands for the Tai Xiu table to a GameTaiXiuManager by switching on the command
 * name and reading named fields from the data object. Each case updates the player list, round
 * state and timers, bet totals, dice and win amounts on the manager, then calls its view methods.
 * Commands with no matching case are ignored.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using UnityEngine.UI;
public class TaiXiuSFSResponse : SFSResponse {
    
    public TaiXiuSFSResponse()
    {
    }
    public override void ExcuteCMD(ISFSObject dataObj, string cmd, GameManager gameManager){
        // Expects gameManager to be a GameTaiXiuManager; every case below reads from or writes to
        // gameTX.
        GameTaiXiuManager gameTX = gameManager as GameTaiXiuManager;
        switch (cmd) {
            
            //join leave 
            case "PlayerJoinRoom":
             
                string[] listUserIJoin = dataObj.GetUtfStringArray("IdUser");
                foreach (string id in listUserIJoin)
                {
                    // Ids already in the list are skipped, so a repeated join keeps the existing
                    // player entry.
                    if (!gameTX.ListPlayer.ContainsKey(id))
                    {
                        TaiXiuPlayer playerTX = new TaiXiuPlayer();
                        gameTX.ListPlayer.Add(id, playerTX);
                    }
                }
                break;
                
            case "PlayerLeaveRoom":
            {
                string idLeave = dataObj.GetUtfString("IdUser");
                if(gameTX.ListPlayer.ContainsKey(idLeave)){
                    gameTX.ListPlayer.Remove(idLeave);
                }
                // If the local user is the one leaving, the loading controller starts its
                // coroutine with "ConnectRoom", which leaves this table.
                if(idLeave.Equals(GameConfig.User.IdUser)){
                    LoadingController.instance.StartCoroutine(LoadingController.instance.Loading( "ConnectRoom"));
                }
                break;
            }
            
            //game    
            case "TaiXiuTimeTable": 
            {
                int curTime = dataObj.GetInt("Time");
                int maxTime = dataObj.GetInt("MaxTimeCurrent");
                // GameState 0 means betting is open (Idle, prompt to place bets); any other value
                // is treated as Started, with the prompt to bet later.
                if(dataObj.GetInt("GameState") == 0){
                    gameTX.GameTXState = GameState.Idle;
                    gameTX.textWarningBet.text = "Hãy đặt cược";
                }else{
                    gameTX.GameTXState = GameState.Started;
                    gameTX.textWarningBet.text = "Đặt cược sau...";
                }
                // Current and maximum time are stored on the manager before the timer circle is
                // drawn and the countdown starts.
                gameTX.CurentTime = curTime;
                gameTX.MaxTime = maxTime;
                gameTX.SetViewCircleTime(curTime, maxTime); //Time    
                gameTX.StartCountDownTime();
                break;
            }
            
            case "TaiXiuBetType": {
                bool result = dataObj.GetBool("BetSuccess");
                // A rejected bet changes nothing on screen; only a successful one updates the
                // player's total, the table chips and the totals for each bet type.
                if(result){
                    string id = dataObj.GetUtfString("IdUser");
                    int type = dataObj.GetInt("BetType");
                    int value = dataObj.GetInt("BetValue");
                    long sumBetBig = dataObj.GetLong("BetBig");
                    long sumBetSmall = dataObj.GetLong("BetSmall");
                    // Holds one total for each sum-of-dice bet, passed to ViewAllSumBet along with
                    // the big and small totals.
                    long[] sumBetSumDice = dataObj.GetLongArray("BetSumDice");
                    long playerSumAllBet = dataObj.GetLong("PlayerSumAllBet");
                    
                    // view count bet of player
                    gameTX.ViewSumBetPlayer(playerSumAllBet);
                    //view bet look user other       
                    gameTX.CreateChipToTable(id, type, value);
                    //view sumbet type chip
                    gameTX.ViewAllSumBet(sumBetBig,sumBetSmall,sumBetSumDice);
                }
                break;
            }
            
            case "TaiXiuDeleteAllBet": {
                string id = dataObj.GetUtfString("IdUser");
                long sumBetBig = dataObj.GetLong("BetBig");
                long sumBetSmall = dataObj.GetLong("BetSmall");
                long[] sumBetSumDice = dataObj.GetLongArray("BetSumDice");
                long playerSumAllBet = dataObj.GetLong("PlayerSumAllBet");
                //view count bet of player
                gameTX.ViewSumBetPlayer(playerSumAllBet);
                //view bet look user other       
                gameTX.DeleteChipBetOfPlayer(id);
                gameTX.ViewAllSumBet(sumBetBig, sumBetSmall, sumBetSumDice);
                break;
            }
            
            
            case "TaiXiuResetGame": 
            {
                // State and times are set before ResetGame runs, so the reset starts from the new
                // round's timing.
                gameTX.GameTXState = GameState.Idle;
                int currentTime = dataObj.GetInt("Time");
                int MaxTime = dataObj.GetInt("MaxTimeCurrent");
                gameTX.CurentTime = currentTime;
                gameTX.MaxTime = MaxTime;
                gameTX.ResetGame();
                break;
                
            }
            
            case "TaiXiuDiceResult": {
                int[] diceResult = dataObj.GetIntArray("DicesRandomResult");
                // Only stores the dice; nothing on screen changes in this case.
                gameTX.DiceResult = diceResult;
                break;
            }
            
            case "TaiXiuPlayerWinLose" : {
                long winMoney = dataObj.GetLong("WinMoney");
                long loseMoney = dataObj.GetLong("LoseMoney");
                gameTX.ShowMoneyWinMoneyPlayer(winMoney , loseMoney);
                break;
            }
                
            case "SendMoneyToUser" :
            {
                // A separate response prefab is created under the manager's parent to handle the
                // money transfer, and receives the data cast to SFSObject.
                var responseObj = (GameObject)Object.Instantiate(gameTX.prefabSFSResponse,new Vector3(0,0,0),Quaternion.identity);
                responseObj.transform.SetParent(gameTX.transform.parent,false);
                responseObj.GetComponent<SFSResponseOutGamePlay>().GetResponseRecieveMoney((SFSObject)dataObj);
                break;
            }
                
        }
        
    }
}
