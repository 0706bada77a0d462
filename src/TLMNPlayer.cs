/*
 * Drives one seat at the table: it holds that player's cards, moves played or revealed cards onto
 * the table, checks whether a selected set may beat the hand on the table, and animates the turn
 * timer, result money, chat bubbles and status icons. GetOnHandCard collects the raised cards,
 * CreateHand wraps them, IsHandLegal compares them with the current hand, and PutCard removes them
 * from Cards. Money display runs as a chain: the popup appears, one second later the flying
 * amount, and one second after that a request to refresh the user's info.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.MultiGame.GameTLMN;

public class TLMNPlayer : MonoBehaviour
{
    #region Unity Design

    public RectTransform rect;

    public RectTransform card;

    public RectTransform ui;

    public Text txtName;

    public Text txtMoney;

    public Image imgPass;

    public Image imgAvatar;

    public Image imgReady;

    public Image imgHost;

    public Image imgResult;

    public Image imgTimeCircle;

    public Image imgTimeBar;

    public List<Sprite> spriteResult;

    public GameObject moneyPopup;

    public Text txtResultMoney;

    public Image chatEmotion;

    public Image chatSimpleText;

    public Text chatText;

    public Text flyingMoney;

    #endregion

    /// <summary>
    /// Per-seat offsets from the table centre for revealing a losing hand, indexed by
    /// TLMNUtility.GetTrueOrder(order). There are four entries, so that call must return 0 to 3.
    /// Index 0 sits 100 below the centre, index 2 sits 100 above it, and indexes 1 and 3 sit 230 to
    /// the right and left.
    /// </summary>
    private int[] showCardXRanges = { 0, 230, 0, -230 };
    private int[] showCardYRanges = { -100, 0, 100, 0 };

    /// <summary>
    /// Current state of player
    /// </summary>
    private TLMNPlayerState state;

    /// <summary>
    /// Index of player
    /// </summary>
    private int order;

    /// <summary>
    /// Id of user
    /// </summary>
    private string userId;

    /// <summary>
    /// Card on hand
    /// </summary>
    private List<TLMNCard> cards;

    // Use this for initialization
    void Awake()
    {
        cards = new List<TLMNCard>();
        state = TLMNPlayerState.None;
        userId = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PutCard(TLMNHand hand, int order)
    {
        for (int i = 0; i < hand.CardCount(); i++)
        {
            if (hand.Cards[i] != null)
            {
                hand.Cards[i].gameObject.SetActive(true);

                // When order differs from the seat given by GetTrueOrder(GameTLMN.hostId), the
                // card first jumps to the playing seat so it flies from there. Otherwise it moves
                // from wherever it already lies.
                if (order != TLMNUtility.GetTrueOrder(GameTLMN.hostId))
                {
                    hand.Cards[i].transform.position = GameTLMN.instance.players[order].transform.position;
                }

                hand.Cards[i].transform.SetParent(GameTLMN.instance.onTableCardPosition.transform);

                // Cards are centred with 60-unit spacing using integer halving. Five cards get
                // offsets -120, -60, 0, 60 and 120, while four cards get -120, -60, 0 and 60,
                // which sits half a step left of centre.
                hand.Cards[i].MoveStart(GameTLMN.instance.onTableCardPosition.localPosition.x + (i - (hand.CardCount() / 2)) * 60, GameTLMN.instance.onTableCardPosition.localPosition.y,
                    0.2f, true, "SetSprite");

                hand.Cards[i].rect.localScale = new Vector3(0.6f, 0.6f, 1);

                hand.Cards[i].State = TLMNCardState.OnTable;

                // Removal is from this player's list, not from hand.Cards, so the loop index over
                // the hand stays valid.
                Cards.Remove(hand.Cards[i]);
            }
        }
    }

    public void ShowLoseCard()
    {
        float rangeX = showCardXRanges[TLMNUtility.GetTrueOrder(order)];
        float rangeY = showCardYRanges[TLMNUtility.GetTrueOrder(order)];
        int count = cards.Count;
        for (int i = 0; i < count; ++i)
        {
            if (cards[i] != null)
            {
                // Uses the same spacing rule as PutCard with a 40-unit step and 0.4 scale, shifted
                // by the seat offsets. Three cards at seat 1 land at x offsets of 190, 230 and
                // 270.
                ShowLoseCardMove(cards[i], i, cards.Count, rangeX, rangeY, 0.4f, 40);
            }
        }
    }

    public void ShowLoseCardMove(TLMNCard card, int index, int count, float rangeX, float rangeY, float scale, float margin)
    {
        card.gameObject.SetActive(true);
        card.transform.SetParent(GameTLMN.instance.onTableCardPosition.transform);
        card.MoveStart(GameTLMN.instance.onTableCardPosition.localPosition.x + rangeX + (index - count / 2) * margin, GameTLMN.instance.onTableCardPosition.localPosition.y + rangeY,
            0.2f, true, "SetSprite");
        card.rect.localScale = new Vector3(scale, scale, 1);
        card.State = TLMNCardState.OnTable;
    }

    /// <summary>
    /// Hides every remaining card and marks it OnTable, so GetOnHandCard no longer returns any of
    /// them.
    /// </summary>
    public void DeactiveDieCard()
    {
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].State = TLMNCardState.OnTable;
            cards[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A hand is legal when nothing is on the table (type None), or when it has the same type and a
    /// higher evaluation. Otherwise both hands must fall in the same special group below, and the
    /// new one must evaluate higher. Cut appears only in the single group, so it is never compared
    /// against a pair of number 15.
    /// </summary>
    public bool IsHandLegal(TLMNHand currentHand, TLMNHand hand)
    {
        if ((currentHand.Type == hand.Type && hand.EvaluateHand() > currentHand.EvaluateHand()) || currentHand.Type == TLMNHandType.None)
        {
            return true;
        }
        if (CheckSpecialTypeSingle(currentHand) && CheckSpecialTypeSingle(hand) && hand.EvaluateHand() > currentHand.EvaluateHand())
        {
            return true;
        }
        if (CheckSpecialTypePair(currentHand) && CheckSpecialTypePair(hand) && hand.EvaluateHand() > currentHand.EvaluateHand())
        {
            return true;
        }
        return false;
    }

    private bool CheckSpecialTypeSingle(TLMNHand currentHand)
    {
        // Reads Cards[0], so a Single hand must hold at least one card.
        return (currentHand.Type == TLMNHandType.Single && currentHand.Cards[0].Number == 15) || currentHand.Type == TLMNHandType.Cut || currentHand.Type == TLMNHandType.SuperCut || currentHand.Type == TLMNHandType.FourOfAKind;
    }

    private bool CheckSpecialTypePair(TLMNHand currentHand)
    {
        return (currentHand.Type == TLMNHandType.Pair && currentHand.Cards[0].Number == 15) || currentHand.Type == TLMNHandType.SuperCut || currentHand.Type == TLMNHandType.FourOfAKind;
    }

    /// <summary>
    /// Returns, in list order, the cards currently raised as selected (state OnHand). The list is
    /// empty when no card is selected.
    /// </summary>
    public List<TLMNCard> GetOnHandCard()
    {
        List<TLMNCard> handCards = new List<TLMNCard>();
        for (int i = 0; i < cards.Count; ++i)
        {
            if (cards[i].State == TLMNCardState.OnHand)
            {
                handCards.Add(cards[i]);
            }
        }

        return handCards;
    }

    public TLMNHand CreateHand(List<TLMNCard> cards)
    {
        TLMNHand hand = new TLMNHand(cards);
        return hand;
    }

    public void StartCountDown(int time, int currentOrder)
    {
        // Setup runs only on the call whose time equals the full room time; later calls with
        // smaller values can only play the counting sound. Only seat 0 shows the bar.
        if (time == GameConfig.RoomTime) //first time only
        {
            imgTimeCircle.gameObject.SetActive(true);
            if (currentOrder == 0)
            {
                imgTimeBar.gameObject.SetActive(true);
            }
            else
            {
                imgTimeBar.gameObject.SetActive(false);
            }
            imgTimeCircle.fillAmount = 1;
            imgTimeBar.fillAmount = 1;
            InvokeRepeating("CountDown", 0.01f, 0.02f);
        }

        // Plays the counting sound on every call with five or fewer seconds left.
        if (time <= 5)
        {
            SoundManager.instance.PlaySingle(GameTLMN.instance.clipCounting, 0);
        }
    }

    public void CountDown()
    {
        // Each 0.02 s tick removes 0.02/RoomTime, so the fill nominally drains from 1 to 0 over
        // RoomTime seconds. With a RoomTime of 15, that takes 750 ticks.
        imgTimeCircle.fillAmount -= 0.02f / GameConfig.RoomTime;
        if (imgTimeBar.gameObject.activeInHierarchy)
        {
            imgTimeBar.fillAmount -= 0.02f / GameConfig.RoomTime;
        }
    }

    public void StopCountDown()
    {
        // Cancels every pending CountDown repeat on this component, then hides both timers.
        CancelInvoke("CountDown");
        imgTimeCircle.gameObject.SetActive(false);
        imgTimeBar.gameObject.SetActive(false);
    }

    public void ShowResultMoney(long money)
    {
        NoticeManager.instance.Appear(moneyPopup, false, 2);
        if (money > 0)
        {
            // Positive winnings are shown at 97 percent with integer division, so 1000 becomes 970
            // and 1001 also becomes 970. Losses and zero are shown unchanged.
            money = money * 97 / 100;
        }
        txtResultMoney.text = Utility.ConvertMoneyFormat(money);
        StartCoroutine(ShowFlyingMoney(money));
    }

    private IEnumerator ShowFlyingMoney(long money)
    {
        yield return new WaitForSeconds(1);
        NoticeManager.instance.EffectChangeValueMoney(money >= 0, txtMoney, System.Math.Abs(money));
        flyingMoney.text = Utility.ConvertMoneyFormat(money);
        NoticeManager.instance.Move(flyingMoney.gameObject, 200, 2, true, transform.position, true);
        NoticeManager.instance.ShowEffect(3, transform.position, gameObject, false, 2);
        StartCoroutine(SetUserMoney());
    }

    /// <summary>
    /// After another second, refreshes this user's info through GameTLMN using the stored userId.
    /// </summary>
    private IEnumerator SetUserMoney()
    {
        yield return new WaitForSeconds(1);
        GameTLMN.instance.GetInfoUser(userId);
    }

    public void ShowChatMessage(string message)
    {
        chatText.text = message;
        NoticeManager.instance.Appear(chatText.gameObject, false, 2);
    }

    public void ShowChatSimpleMessage(Sprite simpleText)
    {
        chatSimpleText.sprite = simpleText;
        NoticeManager.instance.Appear(chatSimpleText.gameObject, false, 2);
    }

    public void ShowChatEmotion(Sprite emotion)
    {
        chatEmotion.sprite = emotion;
        NoticeManager.instance.Appear(chatEmotion.gameObject, false, 2);
    }

    public void SetReady(bool isActive)
    {
        imgReady.gameObject.SetActive(isActive);
    }

    public void SetResult(int result)
    {
        imgResult.gameObject.SetActive(true);
        // result is used directly as an index, so it must be below spriteResult.Count.
        imgResult.sprite = spriteResult[result];
    }

    public void SetViewerColor()
    {
        // Only viewers are greyed here, while SetPlayerColor restores white whatever the state.
        if (state == TLMNPlayerState.Viewer)
        {
            imgAvatar.color = Color.gray;
        }
    }

    public void SetPlayerColor()
    {
        imgAvatar.color = Color.white;
    }

    public void SetPass()
    {
        imgPass.gameObject.SetActive(true);
    }

    public void SetIdle()
    {
        imgPass.gameObject.SetActive(false);
    }

    public TLMNPlayerState State
    {
        get { return state; }
        set { state = value; }
    }

    public int Order
    {
        get { return order; }
        set { order = value; }
    }

    public List<TLMNCard> Cards
    {
        get { return cards; }
        set { cards = value; }
    }

    public string UserId
    {
        get { return userId; }
        set { userId = value; }
    }
}
