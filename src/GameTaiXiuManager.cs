/*
 * Shows a dice betting table that the server drives. Start checks for room data, connects, and
 * adds the local user to ListPlayer. Each server reply goes to a new TaiXiuSFSResponse, which
 * calls the public methods here to place chips, show totals, reset the round and show the win or
 * loss. Chips are tracked twice, per player in ListPlayer and all together in chipOnTables, so
 * that one player's chips can be removed or the whole table cleared. The countdown reads
 * CurentTime and MaxTime, which are set from outside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Core;
using Sfs2X.Entities.Data;

/// <summary>
/// The dice table (big, small and the sums of three dice). Its players are known by id; the server
/// runs the betting window and tells the table what to show.
/// </summary>
public class GameTaiXiuManager : GameManager
{
    public GameObject prefabSFSResponse;
    public Text textWarningBet;
    public Image imgCircleTime;
    public Text txtTime;
    public GameObject chipPrefab;
    public List<Transform> betAreas;
    public Text txtSumBetBig;
    public Text txtSumBetSmall;
    public List<Text> txtSumBetDice;
    public Text txtSumBetPlayer;
    public GameObject objWinLose;
    public Text txtWinMoney;
    public Text txtLoseMoney;
    /// <summary>
    /// Keyed by user id. CreateChipToTable adds an entry on a player's first chip, and no entry is
    /// removed.
    /// </summary>
    public Dictionary<string, TaiXiuPlayer> ListPlayer = new Dictionary<string, TaiXiuPlayer>();
    /// <summary>
    /// Every chip created, used by ResetGame to destroy them all.
    /// </summary>
    public List<GameObject> chipOnTables = new List<GameObject>();

    public GameState GameTXState { get; set; }
    public int CurentTime { get; set; }
    public int MaxTime { get; set; }
    public int[] DiceResult { get; set; }

    void Start()
    {
        if (SmartFoxConnection.PersistentData == null)
        {
            Application.LoadLevel("OptionLogin");
            return;
        }
        CreateSFS();
        ListPlayer.Add(GameConfig.User.IdUser, new TaiXiuPlayer());
    }

    protected override void OnExtensionResponse(BaseEvent evt)
    {
        string cmd = evt.Params["cmd"] as string;
        ISFSObject data = evt.Params["params"] as SFSObject;
        new TaiXiuSFSResponse().ExcuteCMD(data, cmd, this);
    }

    public void SetViewCircleTime(int curentTime, int maxTime)
    {
        // For example, 15 seconds left of 30 gives a fill of 0.5.
        imgCircleTime.fillAmount = (float)curentTime / maxTime;
        txtTime.text = curentTime.ToString();
    }

    public void StartCountDownTime()
    {
        // Stopping by name first keeps a single countdown running. Stopping by name only works
        // because the coroutine is also started by name.
        StopCoroutine("CountDownTime");
        StartCoroutine("CountDownTime");
    }

    IEnumerator CountDownTime()
    {
        // Counts down one second at a time and stops at 0. If CurentTime is already 0, nothing
        // happens.
        while (CurentTime > 0)
        {
            yield return new WaitForSeconds(1);
            CurentTime--;
            SetViewCircleTime(CurentTime, MaxTime);
        }
    }

    /// <summary>
    /// A chip of the bet's value on the area of its type, kept as the player's.
    /// </summary>
    public void CreateChipToTable(string idUser, int betType, int betValue)
    {
        // betType indexes betAreas and must be in range. The chip is parented to that area.
        GameObject chip = Instantiate(chipPrefab, betAreas[betType].position, Quaternion.identity) as GameObject;
        chip.transform.SetParent(betAreas[betType]);
        chip.transform.GetComponentInChildren<Text>().text = Utility.ConvertMoneyFormat(betValue);
        if (!ListPlayer.ContainsKey(idUser))
        {
            ListPlayer.Add(idUser, new TaiXiuPlayer());
        }
        ListPlayer[idUser].chips.Add(chip);
        chipOnTables.Add(chip);
    }

    public void DeleteChipBetOfPlayer(string idUser)
    {
        if (!ListPlayer.ContainsKey(idUser))
        {
            return;
        }
        // The destroyed chips still sit in chipOnTables until ResetGame clears it.
        foreach (GameObject chip in ListPlayer[idUser].chips)
        {
            Destroy(chip);
        }
        ListPlayer[idUser].chips.Clear();
    }

    public void ViewSumBetPlayer(long sumBet)
    {
        txtSumBetPlayer.text = Utility.ConvertMoneyFormat(sumBet);
    }

    public void ViewAllSumBet(long sumBetBig, long sumBetSmall, long[] sumBetDice)
    {
        txtSumBetBig.text = Utility.ConvertMoneyFormat(sumBetBig);
        txtSumBetSmall.text = Utility.ConvertMoneyFormat(sumBetSmall);
        // The loop follows the length of sumBetDice, so txtSumBetDice needs at least as many
        // texts.
        for (int i = 0; i < sumBetDice.Length; i++)
        {
            txtSumBetDice[i].text = Utility.ConvertMoneyFormat(sumBetDice[i]);
        }
    }

    /// <summary>
    /// A new round: no chips, those of players gone included, no totals, and the betting window
    /// counting down.
    /// </summary>
    public void ResetGame()
    {
        // The per-player lists are only emptied. The chips are destroyed through chipOnTables.
        foreach (TaiXiuPlayer player in ListPlayer.Values)
        {
            player.chips.Clear();
        }
        foreach (GameObject chip in chipOnTables)
        {
            Destroy(chip);
        }
        chipOnTables.Clear();
        ViewSumBetPlayer(0);
        // A zero array sized to the dice texts blanks every one of them.
        ViewAllSumBet(0, 0, new long[txtSumBetDice.Count]);
        objWinLose.SetActive(false);
        textWarningBet.text = "Hãy đặt cược";
        // The full time is shown before the coroutine's first one-second wait.
        SetViewCircleTime(CurentTime, MaxTime);
        StartCountDownTime();
    }

    public void ShowMoneyWinMoneyPlayer(long winMoney, long loseMoney)
    {
        txtWinMoney.text = "+" + Utility.ConvertMoneyFormat(winMoney);
        txtLoseMoney.text = "-" + Utility.ConvertMoneyFormat(loseMoney);
        objWinLose.SetActive(true);
    }
}
