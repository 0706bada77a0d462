using Assets.Scripts.MultiGame.GameTLMN;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Handles one card in the local player's hand. A tap lifts or lowers the card. Holding for about
/// one second starts a drag that reorders the hand.
/// </summary>
public class TLMNCardEventHandler : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public TLMNCard card;

    /// <summary>
    /// Card shadow
    /// </summary>
    private Image shadowCard;

    /// <summary>
    /// A boolean check to see if it's the first time clicked
    /// </summary>
    private bool isFirstTimeClick;

    /// <summary>
    /// Card original position
    /// </summary>
    private Vector3 originalPosition;

    /// <summary>
    /// Time to check if player is dragging card
    /// </summary>
    private float dragTime;

    /// <summary>
    /// A bool check to see if card is dragging
    /// </summary>
    private bool isDrag;

    /// <summary>
    /// A bool check to see mouse/touch is down
    /// </summary>
    private bool isPointerDown;

    /// <summary>
    /// Current position when changing card's position
    /// </summary>
    private int currentRowOrder;

    /// <summary>
    /// Previous position when changing card's position
    /// </summary>
    private int previousRowOrder;

    /// <summary>
    /// A check to see if necessary to move cards to other slots
    /// </summary>
    private bool isMoved;

    void Start()
    {
        dragTime = 1;
        isPointerDown = false;
        isDrag = false;
        isFirstTimeClick = false;
        currentRowOrder = -1;
        previousRowOrder = -1;
        isMoved = false;
    }

    void Update()
    {
        if (isPointerDown)
        {
            // dragTime counts down from 1 while the pointer is held. A release before it drops
            // below zero is handled as a click.
            if (dragTime < 0)
            {
                if (!isDrag)
                {
                    dragTime = 1.0f;
                    ActiveShadow(GameTLMN.instance.shadowCard);
                    isDrag = true;
                    // The card is offset by 15,15 so the gray shadow left at its slot stays
                    // visible underneath.
                    card.rect.localPosition = card.rect.localPosition + new Vector3(15, 15, 0);
                }
            }
            else
            {
                dragTime -= Time.deltaTime;
            }
        }
    }

    public void ActiveShadow(Image card)
    {
        card.gameObject.SetActive(true);
        shadowCard = card;
        shadowCard.sprite = this.card.image;
        shadowCard.color = Color.gray;
        shadowCard.GetComponent<RectTransform>().localPosition = this.card.rect.transform.localPosition;
        shadowCard.GetComponent<RectTransform>().localScale = this.card.rect.transform.localScale;
        currentRowOrder = this.card.RowOrder;
        previousRowOrder = this.card.RowOrder;
    }

    public void DeactiveShadow()
    {
        if (shadowCard != null)
        {
            shadowCard.gameObject.SetActive(false);
        }
    }

    public void CheckPosition()
    {
        for (int i = 0; i < GameTLMN.instance.SavePosition.Count; i++)
        {
            if (i != currentRowOrder)
            {
                // A card dragged within 10 units horizontally of another saved slot takes that
                // slot. players[0].Cards is updated to match, so the list order follows what the
                // player sees.
                if (Mathf.Abs(card.rect.transform.localPosition.x - GameTLMN.instance.SavePosition[i].x) < 10)
                {
                    shadowCard.GetComponent<RectTransform>().localPosition = GameTLMN.instance.SavePosition[i];
                    // RemoveAt must run before currentRowOrder changes, because it needs the old
                    // index.
                    GameTLMN.instance.players[0].Cards.RemoveAt(currentRowOrder);
                    currentRowOrder = i;
                    GameTLMN.instance.players[0].Cards.Insert(i, card);
                    GameTLMN.instance.DragSort(GameTLMN.instance.players[0].Cards, i);
                }
            }
        }
    }

    public void OnClickHandler()
    {
        if (card.State == TLMNCardState.Idle)
        {
            if (!isFirstTimeClick)
            {
                isFirstTimeClick = true;
                // originalPosition is captured only on the first click. Lowering therefore always
                // returns to the unlifted y, not to a height that already includes the lift.
                originalPosition = card.rect.localPosition;
            }
            card.State = TLMNCardState.OnHand;
            card.Move(card.rect.localPosition.x, card.rect.localPosition.y + TLMNConstants.CARD_MOVE_UP_DISTANCE, 0.03f, true);
        }
        else if (card.State == TLMNCardState.OnHand)
        {
            card.State = TLMNCardState.Idle;
            card.Move(card.rect.localPosition.x, originalPosition.y, 0.03f, true);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isDrag)
        {
            isDrag = false;
            GameTLMN.instance.SortAfterPut(GameTLMN.instance.players[0].Cards);
            DeactiveShadow();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isDrag)
        {
            Vector3 mousePosition = Input.mousePosition;
            // ScreenToWorldPoint needs a distance from the camera, which z supplies.
            mousePosition.z = 10;
            transform.position = Camera.main.ScreenToWorldPoint(mousePosition);
            CheckPosition();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointerDown = true;
        dragTime = 1;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A release that ends a drag is not also treated as a tap; a held card released unmoved
        // gets no end of drag, so its drag ends here.
        if (!isDrag)
        {
            OnClickHandler();
        }
        else if (!eventData.dragging)
        {
            OnEndDrag(eventData);
        }
        isPointerDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // This only stops the hold timer. A drag already under way keeps going until OnEndDrag.
        isPointerDown = false;
    }
}
