/*
 * Shows an opponent's cards, known only through the values passed in: a draw animates a face-down
 * card from the deck that is destroyed after a second, while hits, catches, revealed cards and
 * sent cards create new card objects from the passed values. Cards created in Hit, Catch,
 * ShowCard, ShowPhom and Send are registered in gamePhom.cardOnTables. Caught cards are kept in
 * cardCatchs under objCardCatchs, so ShowPhom can reuse those objects when the opponent lays down
 * melds and create the rest. PrepareShowCard hides the hit, catch and meld areas for the final
 * reveal, and ClearCard empties the lists and shows the areas again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PhomOpponent : PhomPlayer
{
    #region KHỞI TẠO

    /// <summary>
    /// Parent area for caught cards, toggled together with the hit and meld areas by
    /// PrepareShowCard and ClearCard.
    /// </summary>
    public GameObject objCardCatchs;

    public PhomOpponent() : base()
    {
        // Defaults mark the seat as having no user (order -1); SetPlayer later fills in the id and
        // order.
        this.IdUser = string.Empty;
        this.order = -1;
        this.ready = false;
        this.isFire = false;
        this.Phoms = new List<PhomHand>();
        this.CardHits = new PhomHand();
        this.cardCatchs = new PhomHand();
        this.cardRemains = new PhomHand();
    }

    // Khởi tạo lại player
    public override void SetPlayer(string _idUser, int _order)
    {
        // Same reset as the constructor plus Init, with the seat marked occupied.
        Init();

        IsEmpty = false;

        IdUser = _idUser;
        order = _order;
        isFire = false;

        phoms = new List<PhomHand>();
        cardHits = new PhomHand();
        cardCatchs = new PhomHand();
        cardRemains = new PhomHand();
    }
    #endregion

    #region KIỂU BÀY TRONG LÚC ĂN GÀ
    // show tất cả con bài của người chơi
    public override void ShowCard(List<PhomCard> cards)
    {
        // Unlike the local player, the revealed cards are new objects built from the passed
        // values, sorted by id and centered at small spacing; for 4 cards xStart is -1.5 small
        // spacings.
        PhomHand phomHand = new PhomHand(cards);
        phomHand.SortById();
        int length = phomHand.Cards.Count;
        float xCard;
        float yCard;
        float xStart = (-(float)(length - 1) / 2) * DISTANCE_CARD_SMALL;
        for (int i = 0; i < length; ++i)
        {
            PhomCard phomCard = (PhomCard)Instantiate(objCard, new Vector3(0, 0, 0), Quaternion.identity);
            phomCard.transform.SetParent(objCardRemains.transform);
            // Starting at the player's position makes the Move animate from the seat into the row.
            phomCard.rectTranform.position = rectTransform.position;

            phomCard.rectTranform.localScale = PhomConstants.SCALE_CARD;
            xCard = xStart + i * DISTANCE_CARD_SMALL;
            yCard = 0;
            phomCard.localPos = new Vector2(xCard, yCard);

            phomCard.ready = false;
            phomCard.layer = 1;
            phomCard.state = PhomCardState.Hit;
            phomCard.ofPhom = -1;

            Card card = phomHand.Cards[i];
            phomCard.Number = card.Number;
            phomCard.Id = card.Id;
            phomCard.Suite = card.Suite;
            phomCard.Image = card.Image;

            phomCard.name = phomCard.number.ToString();
            phomCard.GetComponent<Image>().sprite = phomCard.image;

            cardRemains.Cards.Add(phomCard);

            phomCard.Move(phomCard.localPos.x, phomCard.localPos.y, 1f);

            gamePhom.cardOnTables.Add(phomCard);
        }
    }
    #endregion

    #region LÁ MỚI KHI ĐẾN LƯỢT

    //Lượt đến đươc bốc 1 láover
    public override void Take(Card card)
    {
        // The opponent's hand is not tracked: the drawn card is only animated from the deck to the
        // hand area, without a face image, and its game object is destroyed by the DelayToDestroy
        // coroutine after 1 second.
        PhomCard phomCard = (PhomCard)Instantiate(objCard, PhomConstants.POSITION_DECK, Quaternion.identity);
        phomCard.transform.parent = objCardInHands.transform;
        phomCard.rectTranform.position = PhomConstants.POSITION_DECK;
        phomCard.rectTranform.localScale = PhomConstants.SCALE_CARD;
        phomCard.Move(0, 0, 1f);
        StartCoroutine(this.DelayToDestroy(new PhomDelayToDestroy(DestroyObject), 1f, phomCard.gameObject));
    }
    #endregion

    #region ĐÁNH BÀI


    // User đánh bài nè, động bài đi đí
    public override void Hit(Card card)
    {
        int lengthCardHit = CardHits.Cards.Count;
        float xCard = 0;
        float yCard = 0;
        // With 2 earlier hits xCard is 1 small spacing; ChangePositionCard then re-lays the whole
        // hit row.
        xCard = (lengthCardHit / 2f) * DISTANCE_CARD_SMALL;

        int layer = 1;
        // A new object is built for each hit from the passed card, starting at the player's
        // position, and its layer is always 1.
        PhomCard phomCard = (PhomCard)Instantiate(objCard, new Vector3(0, 0, 0), Quaternion.identity);
        phomCard.name = card.number.ToString();
        phomCard.transform.parent = objCardHits.transform;

        phomCard.rectTranform.position = rectTransform.position;
        phomCard.rectTranform.localScale = PhomConstants.SCALE_CARD;

        phomCard.layer = layer;
        phomCard.localPos = new Vector2(xCard, yCard);
        phomCard.Id = card.Id;
        phomCard.Number = card.Number;
        phomCard.Suite = card.Suite;
        phomCard.Image = card.Image;

        phomCard.Move(xCard, yCard, 1f);

        phomCard.state = PhomCardState.Hit;
        phomCard.GetComponent<Image>().sprite = phomCard.Image;

        CardHits.Cards.Add(phomCard);
        ChangePositionCard(cardHits.Cards, DISTANCE_CARD_SMALL);

        gamePhom.cardOnTables.Add(phomCard);
    }
    #endregion

    #region ĂN BÀI

    // Khi user ăn riêng mình
    public override void Catch(PhomCard phomCard)
    {
        int lengthCardCatchs = CardCatchs.Cards.Count;
        float xCard = 0;
        float yCard = 0;
        int layer = 1;
        // The first caught card sits at x = 0 with layer 1; later ones go to count / 2 small
        // spacings and one layer above the last, so with 2 already caught x is 1 spacing.
        if (lengthCardCatchs > 0)
        {
            xCard = (lengthCardCatchs / 2f) * DISTANCE_CARD_SMALL;
            yCard = 0;
            layer = CardCatchs.Cards[lengthCardCatchs - 1].layer + 1;
        }
        phomCard.layer = layer;
        // The object is named by its 1-based position among the caught cards, not by card number.
        phomCard.name = (lengthCardCatchs + 1).ToString();
        phomCard.localPos = new Vector2(xCard, yCard);
        phomCard.transform.parent = objCardCatchs.transform;
        // Unlike the local player, the caught card gets state Hit rather than Catch, while still
        // showing the catch marker.
        phomCard.state = PhomCardState.Hit;

        phomCard.GetComponent<Image>().color = Color.white;
        phomCard.objCatch.SetActive(true);
        phomCard.Move(xCard, yCard);

        cardCatchs.Cards.Add(phomCard);
        ChangePositionCard(CardCatchs.Cards, DISTANCE_CARD_SMALL);

        gamePhom.cardOnTables.Add(phomCard);
    }
    #endregion

    #region HẠ TỔ ,HẠ PHỎM


    // hiển thị thằng khác đánh ai, show cho người chơi khác biết
    public override void ShowPhom(List<PhomHand> hands)
    {
        phoms = new List<PhomHand>();
        for (int i = 0; i < hands.Count; i++)
        {
            PhomHand hand = new PhomHand();
            for (int j = 0; j < hands[i].Cards.Count; j++)
            {
                GameObject objPhomSets = objPhomCards[i];
                float xCard = 0;
                float yCard = 0;

                xCard = j * DISTANCE_CARD_SMALL;
                // Caught cards already on screen are reused so each keeps a single object; any
                // other card is created at the player's position and registered in cardOnTables.
                PhomCard phomCard = GetCardCatchBy(hands[i].Cards[j].id);
                if (phomCard == null)
                {
                    phomCard = (PhomCard)Instantiate(objCard, rectTransform.position, Quaternion.identity);
                    gamePhom.cardOnTables.Add(phomCard);
                }

                phomCard.transform.parent = objPhomSets.transform;
                phomCard.rectTranform.position = rectTransform.position;
                phomCard.rectTranform.localScale = PhomConstants.SCALE_CARD;

                phomCard.localPos = new Vector2(xCard, yCard);

                // The passed values overwrite the object's card data, which gives newly created
                // objects their face image.
                phomCard.id = hands[i].Cards[j].id;
                phomCard.number = hands[i].Cards[j].number;
                phomCard.suite = hands[i].Cards[j].suite;
                phomCard.image = hands[i].Cards[j].image;

                phomCard.state = PhomCardState.Hit;

                phomCard.GetComponent<Image>().sprite = phomCard.image;
                phomCard.Move(phomCard.localPos.x, phomCard.localPos.y, 0.5f);

                hand.Cards.Add(phomCard);
            }
            phoms.Add(hand);
        }
    }
    #endregion

    #region ẢY BÀI
    // User ảy bài
    public override void Send(List<PhomCard> cardSends)
    {
        // Same meld search as the local player's Send, but a new card object is built for each
        // sent card because the opponent's hand has no card objects; it starts at the receiving
        // player's position and is added to cardOnTables.
        for (int i = 0; i < cardSends.Count; i++)
        {
            bool isSent = false;
            for (int j = 0; j < gamePhom.PlayerPlayings.Count && !isSent; j++)
            {
                if (gamePhom.PlayerPlayings[j].Order != Order)
                {
                    for (int k = 0; k < gamePhom.PlayerPlayings[j].Phoms.Count; k++)
                    {
                        PhomHand hand = gamePhom.PlayerPlayings[j].Phoms[k].CloneHand();
                        hand.Cards.Add(cardSends[i]);
                        hand.SortById();
                        if (hand.IsPhom())
                        {
                            PhomCard phomCard = (PhomCard)Instantiate(objCard, new Vector3(0, 0, 0), Quaternion.identity);
                            float xCard = 0;
                            float yCard = 0;
                            phomCard.id = cardSends[i].id;
                            phomCard.number = cardSends[i].number;
                            phomCard.suite = cardSends[i].suite;
                            phomCard.image = cardSends[i].image;
                            phomCard.localPos = new Vector2(xCard, yCard);

                            phomCard.transform.parent = gamePhom.PlayerPlayings[j].objPhomCards[k].transform;
                            phomCard.rectTranform.position = gamePhom.PlayerPlayings[j].rectTransform.position;
                            phomCard.rectTranform.localScale = PhomConstants.SCALE_CARD;
                            phomCard.GetComponent<Image>().sprite = phomCard.image;
                            phomCard.state = PhomCardState.Hit;

                            gamePhom.PlayerPlayings[j].Phoms[k].Cards.Add(phomCard);
                            gamePhom.PlayerPlayings[j].Phoms[k].SortById();
                            ChangePositionCard(gamePhom.PlayerPlayings[j].Phoms[k].Cards, DISTANCE_CARD_SMALL);
                            gamePhom.cardOnTables.Add(phomCard);
                            isSent = true;
                            break;
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region XỬ LỮ CHO TÍNH NĂNG MỚI
    // Dọn dẹp card trên bảng, trên phỏm, trên đánh
    public override void ClearCard()
    {
        // Empties the lists and reactivates the hit, catch and meld areas that PrepareShowCard
        // hides.
        CardHits.Cards.Clear();
        CardCatchs.Cards.Clear();
        Phoms.Clear();
        CardInHands.Cards.Clear();
        CardRemains.Cards.Clear();
        objCardHits.SetActive(true);
        objCardCatchs.SetActive(true);
        objPhoms.SetActive(true);
    }

    // show tất cả card của user
    public override void PrepareShowCard()
    {
        objCardHits.SetActive(false);
        objCardCatchs.SetActive(false);
        objPhoms.SetActive(false);
    }

    // Lấy card trong tay player theo id, trả về con bài
    private PhomCard GetCardCatchBy(int id)
    {
        // Linear search of the caught cards by id; null when none matches, which ShowPhom treats
        // as a card to create.
        for (int i = 0; i < cardCatchs.Cards.Count; ++i)
        {
            if (cardCatchs.Cards[i].id == id)
            {
                return cardCatchs.Cards[i];
            }
        }
        return null;
    }
    #endregion
}
