/*
 * Drives the local player's own cards in a Phom game: cards are built from the shared deck by id,
 * kept hidden while dealing, then sorted and laid out face up in the hand area. Turns move these
 * same card objects between lists and UI parents: draws add to cardInHands, hits move a card to
 * CardHits, catches and new melds go through CreatePhom, which rebuilds phoms and reorders the
 * hand by meld, and sends attach a card to another player's meld. Each card created here is also
 * registered in gamePhom.cardOnTables. CanHit, CanCatch, CanCreatePhom and CanSendCard only test
 * and move no cards; CanCatch and CanCreatePhom keep a meld that holds a caught card from being
 * broken.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Local-player subclass of PhomPlayer; unlike the opponent class, it reuses the real hand card
/// objects when hitting, showing or sending instead of instantiating new ones.
/// </summary>
public class PhomMyPlayer : PhomPlayer
{
    #region KHỞI TẠO

    public PhomMyPlayer()
        : base()
    {
    }

    // Khởi tạo lại player
    public override void SetPlayer(string _idUser, int _order)
    {
        // Base Init runs first, then every card collection is replaced with a fresh empty one, so
        // nothing from a previous game stays referenced here.
        Init();

        IsEmpty = false;

        IdUser = _idUser;
        order = _order;
        isFire = false;

        Phoms = new List<PhomHand>();
        CardInHands = new PhomHand();
        CardHits = new PhomHand();
        cardCatchs = new PhomHand();
        cardRemains = new PhomHand();
    }
    #endregion

    #region TẠO, CHIA, SẮP XẾP BÀI

    // Tạo bài trong tay cho player
    public void CreateCardInHands(int[] idCards)
    {
        int length = idCards.Length;

        float xCardTemp, yCardTemp;
        // Centers the row on x = 0: for 9 cards xStart is -4 spacings, so card i sits at (i - 4)
        // spacings, from -4 to +4.
        float xStart = (-(float)(length - 1) / 2) * DISTANCE_CARD_NORMAL;
        for (int i = 0; i < length; ++i)
        {
            // Each card starts at the parent's origin; localPos only records its target slot,
            // which DealCardDone later moves it to.
            PhomCard phomCard = (PhomCard)Instantiate(objCard, new Vector3(0, 0, 0), Quaternion.identity);
            phomCard.transform.SetParent(objCardInHands.transform);
            phomCard.rectTranform.localPosition = new Vector3(0, 0, 0);
            phomCard.rectTranform.localScale = PhomConstants.MY_SCALE_CARD;

            xCardTemp = xStart + i * DISTANCE_CARD_NORMAL;
            yCardTemp = 0;
            phomCard.localPos = new Vector2(xCardTemp, yCardTemp);

            phomCard.ready = false;
            phomCard.layer = 1;
            phomCard.state = PhomCardState.Idle;
            phomCard.ofPhom = -1;

            // idCards holds indexes into gamePhom.Deck.Cards, and the deck card's number, id, suit
            // and image are copied onto the new UI card.
            Card card = gamePhom.Deck.Cards[idCards[i]];
            phomCard.Number = card.Number;
            phomCard.Id = card.Id;
            phomCard.Suite = card.Suite;
            phomCard.Image = card.Image;

            phomCard.name = phomCard.number.ToString();

            // Cards stay inactive until DealCardDone shows them, so the hand is invisible while
            // dealing runs.
            phomCard.gameObject.SetActive(false);

            cardInHands.Cards.Add(phomCard);
            // Registering in cardOnTables as well as in the hand keeps a game-wide list of the
            // card objects created.
            gamePhom.cardOnTables.Add(phomCard);
        }
    }

    // Bắt dầu hiển thị bài grow up
    public void DealCardDone()
    {
        // Sorting first sends the activated cards straight to their id-ordered slots; the face
        // image and scale are applied here because the cards were hidden until now.
        SortCardInHands();
        for (int i = 0; i < cardInHands.Cards.Count; ++i)
        {
            cardInHands.Cards[i].GetComponent<Image>().sprite = cardInHands.Cards[i].Image;
            cardInHands.Cards[i].transform.localScale = PhomConstants.MY_SCALE_CARD;
            cardInHands.Cards[i].gameObject.SetActive(true);

            cardInHands.Cards[i].Move(cardInHands.Cards[i].localPos.x, cardInHands.Cards[i].localPos.y, 0.5f, true);
        }
        objUI.SetActive(false);
    }

    // Sắp xếp id, để la nhim đá thằng ăn luôn
    void SortCardInHands()
    {
        // Exchange sort by ascending id that swaps the cards but leaves each slot's localPos in
        // place, so positions stay in left-to-right order. Example: ids [5, 2] at x [-10, 10]
        // become ids [2, 5] still at x [-10, 10].
        for (int i = 0; i < cardInHands.Cards.Count - 1; i++)
        {
            for (int j = i + 1; j < cardInHands.Cards.Count; j++)
            {
                if (cardInHands.Cards[i].id > cardInHands.Cards[j].id)
                {
                    PhomCard card = cardInHands.Cards[i];
                    Vector3 posCard = cardInHands.Cards[i].localPos;
                    cardInHands.Cards[i] = cardInHands.Cards[j];
                    cardInHands.Cards[j] = card;
                    // Cards[i] already holds the old j card here, so its localPos is still slot
                    // j's position; that goes to the card now at j before slot i's saved position
                    // is restored.
                    cardInHands.Cards[j].localPos = cardInHands.Cards[i].localPos;
                    cardInHands.Cards[i].localPos = posCard;
                }
            }
        }
    }
    #endregion

    #region DON DEP BẢNG

    // Lọc những cây đã được tiến trong bộ in ra bảng ăn, hạ
    public List<PhomCard> GetCardOfPlayer()
    {
        List<PhomCard> cards = new List<PhomCard>();
        for (int i = 0; i < cardInHands.Cards.Count; ++i)
        {
            // Caught cards (state Catch) and hit cards are left out, so CanCatch hands
            // PhomUtility.GetHandCatch only the cards that are free to combine.
            if (cardInHands.Cards[i].state != PhomCardState.Hit && cardInHands.Cards[i].state != PhomCardState.Catch)
            {
                cards.Add(cardInHands.Cards[i]);
            }
        }
        return cards;
    }
    #endregion

    #region LÁ MỚI KHI ĐẾN LƯỢT

    //Lượt đến đươc bốc 1 láover
    public override void Take(Card card)
    {
        // The drawn card is created at the deck position and flies in; its provisional slot and
        // layer (count + 1) put it on top, and ChangePositionCard then re-lays the whole hand at
        // normal spacing.
        int length = CardInHands.Cards.Count;
        PhomCard phomCard;
        float xCard = length / 2f + DISTANCE_CARD_NORMAL;
        float yCard = 0;

        phomCard = (PhomCard)Instantiate(objCard, PhomConstants.POSITION_DECK, Quaternion.identity);
        phomCard.name = card.number.ToString();

        phomCard.transform.parent = objCardInHands.transform;
        phomCard.rectTranform.position = PhomConstants.POSITION_DECK;
        phomCard.rectTranform.localScale = PhomConstants.MY_SCALE_CARD;

        phomCard.localPos = new Vector2(xCard, yCard);

        phomCard.ready = false;
        phomCard.Number = card.Number;
        phomCard.Id = card.Id;
        phomCard.layer = length + 1;
        phomCard.Suite = card.Suite;
        phomCard.Image = card.Image;
        phomCard.state = PhomCardState.Idle;
        phomCard.ofPhom = -1;
        // Unlike CreateCardInHands, the face image is set at once because the drawn card is shown
        // immediately.
        phomCard.GetComponent<Image>().sprite = phomCard.image;

        cardInHands.Cards.Add(phomCard);

        phomCard.Move(xCard, yCard, 1f);
        ChangePositionCard(CardInHands.Cards, DISTANCE_CARD_NORMAL);

        gamePhom.cardOnTables.Add(phomCard);
    }
    #endregion

    #region ĐÁNH BÀI

    // Kiểm tra có đánh bài này k
    public bool CanHit(int idCard)
    {
        // A card may not be hit if it was caught or belongs to any meld already in phoms; every
        // other card is allowed.
        PhomCard phomCard = GetCardInHandBy(idCard);
        if (phomCard.state == PhomCardState.Catch)
        {
            return false;
        }
        else
        {
            for (int i = 0; i < phoms.Count; i++)
            {
                for (int j = 0; j < phoms[i].Cards.Count; j++)
                {
                    if (phoms[i].Cards[j].id == idCard)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    // User đánh bài nè, động bài đi đí
    public override void Hit(Card card)
    {
        int indexCard = GetIndexCardInPlayer(card.Id);
        int lengthCardHit = CardHits.Cards.Count;
        float xCard = 0;
        float yCard = 0;
        // The hit pile grows from its own count: with 3 cards already hit, xCard is 1.5 small
        // spacings, and the layer set below is one above the last hit so the card draws on top.
        xCard = (lengthCardHit / 2f) * DISTANCE_CARD_SMALL;

        PhomCard phomCard = cardInHands.Cards[indexCard];
        int layer = 1;
        // A caught card is never moved to the hit pile; the call then changes nothing.
        if (phomCard.state != PhomCardState.Catch)
        {
            phomCard.name = phomCard.number.ToString();
            phomCard.transform.parent = objCardHits.transform;

            if (CardHits.Cards.Count > 0)
            {
                layer = CardHits.Cards[lengthCardHit - 1].layer + 1;
            }
            phomCard.layer = layer;

            phomCard.localPos = new Vector2(xCard, yCard);
            phomCard.Move(xCard, yCard, 1f);

            phomCard.state = PhomCardState.Hit;

            phomCard.rectTranform.localScale = PhomConstants.SCALE_CARD;
            CardHits.Cards.Add(phomCard);
            // RemoveAt uses the index found before any list change, so it still points at this
            // card; both rows are then re-laid.
            cardInHands.Cards.RemoveAt(indexCard);
            ChangePositionCard(CardInHands.Cards, DISTANCE_CARD_NORMAL);
            ChangePositionCard(CardHits.Cards, DISTANCE_CARD_SMALL);
        }
    }
    #endregion

    #region DĂN BÀI
    #region ĂN BÀI
    // Cho phép được ăn ko
    public PhomHand CanCatch(PhomCard phomCard)
    {
        // Candidates come from PhomUtility.GetHandCatch over the free hand cards and are checked
        // against the melds that already contain a caught card.
        List<PhomCard> cardOfPlayers = GetCardOfPlayer();
        List<PhomHand> hands = PhomUtility.GetHandCatch(phomCard, cardOfPlayers); //Lấy ra tất cả những sảnh có thể ăn
        for (int i = 0; i < hands.Count; i++)
        {
            for (int j = 0; j < phoms.Count; j++)
            {
                // Only melds holding a caught card are protected: if removing the cards shared
                // with the candidate leaves such a meld no longer a meld, the candidate gives
                // those cards up, staying only if it is still a meld without them, else it is
                // emptied.
                if (phoms[j].ExistCardCatch())
                {
                    List<PhomCard> cardLikes = phoms[j].LikeHandByCard(hands[i]);
                    if (cardLikes.Count > 0)
                    {
                        PhomHand phomHand = phoms[j].CloneHand();
                        PhomHand hand = hands[i].CloneHand();
                        for (int k = 0; k < cardLikes.Count; k++)
                        {
                            phomHand.DeleteCardBy(cardLikes[k].id);
                            hand.DeleteCardBy(cardLikes[k].id);
                        }
                        if (phomHand.IsPhom() == false)
                        {
                            if (hand.IsPhom())
                            {
                                // hands[i] is replaced in place, so the remaining melds in this
                                // loop are compared against the trimmed candidate.
                                hands[i] = hand;
                            }
                            else
                            {
                                hands[i].Cards.Clear();
                            }
                        }
                    }
                }
            }
            // The first candidate still holding cards is returned; null means the card cannot be
            // caught.
            if (hands[i].Cards.Count > 0)
            {
                return hands[i];
            }
        }
        return null;
    }

    // Khi user ăn riêng mình
    public void Catch(PhomCard phomCard, List<PhomCard> cards)
    {
        // The caught card joins the end of the hand, one layer above the last hand card, with the
        // catch marker shown; it is tracked in cardCatchs as well as cardInHands.
        int length = cardInHands.Cards.Count;
        float xCard = (length / 2f) * DISTANCE_CARD_NORMAL;
        float yCard = 0;
        phomCard.name = phomCard.number.ToString();

        phomCard.layer = cardInHands.Cards[length - 1].layer + 1;
        phomCard.localPos = new Vector2(xCard, yCard);
        phomCard.state = PhomCardState.Catch;
        phomCard.rectTranform.localScale = PhomConstants.MY_SCALE_CARD;
        phomCard.rectTranform.parent = objCardInHands.transform;

        phomCard.GetComponent<Image>().color = Color.white;
        phomCard.objCatch.SetActive(true);
        phomCard.Move(xCard, yCard);

        cardInHands.Cards.Add(phomCard);
        cardCatchs.Cards.Add(phomCard);
        // The caught card is appended to the caller's list, and that whole group becomes a new
        // meld through CreatePhom, which regrays and reorders the hand.
        cards.Add(phomCard);
        CreatePhom(cards);

    }
    #endregion


    #region ẢY BÀI
    // User ảy bài
    public override void Send(List<PhomCard> cardSends)
    {

        // Each sent card is tried against the melds of every other player in PlayerPlayings,
        // skipping this player by Order; a clone with the card added is sorted by id and tested
        // with IsPhom, so the real meld changes only on success.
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
                            // The real hand card object is moved under that player's meld slot,
                            // shrunk and removed from this hand, and both rows are re-laid.
                            PhomCard phomCard = GetCardInHandBy(cardSends[i].id);
                            float xCard = 0;
                            float yCard = 0;
                            phomCard.localPos = new Vector2(xCard, yCard);

                            phomCard.transform.parent = gamePhom.PlayerPlayings[j].objPhomCards[k].transform;
                            phomCard.rectTranform.localScale = PhomConstants.SCALE_CARD;
                            phomCard.GetComponent<Image>().sprite = phomCard.image;
                            phomCard.state = PhomCardState.Hit;

                            gamePhom.PlayerPlayings[j].Phoms[k].Cards.Add(phomCard);
                            gamePhom.PlayerPlayings[j].Phoms[k].SortById();
                            cardInHands.Cards.Remove(phomCard);
                            ChangePositionCard(gamePhom.PlayerPlayings[j].Phoms[k].Cards, DISTANCE_CARD_SMALL);
                            ChangePositionCard(CardInHands.Cards, DISTANCE_CARD_NORMAL);
                            // The card goes to the first meld it completes, of whichever player.
                            isSent = true;
                            // break ends the meld scan and isSent ends the player scan; a card
                            // that completes no meld stays in the hand.
                            break;
                        }
                    }
                }
            }
        }
    }
    #endregion
    #endregion

    #region KIỂU BÀY TRONG LÚC ĂN GÀ

    // show tất cả con bài của người chơi
    public override void ShowCard(List<PhomCard> cards)
    {
        // Revealed cards are sorted by id and centered at small spacing the same way as
        // CreateCardInHands; for 5 cards xStart is -2 small spacings.
        PhomHand phomHand = new PhomHand(cards);
        phomHand.SortById();
        int length = phomHand.Cards.Count;
        float xCard;
        float yCard;
        float xStart = (-(float)(length - 1) / 2) * DISTANCE_CARD_SMALL;
        for (int i = 0; i < length; ++i)
        {
            PhomCard phomCard = GetCardInHandBy(phomHand.Cards[i].id);
            // Ids not found in the hand are skipped.
            if (phomCard != null)
            {
                phomCard.transform.parent = objCardRemains.transform;
                // Snapping the card to the player's position first makes the Move below animate
                // from the player into the remains row.
                phomCard.rectTranform.position = rectTransform.position;

                phomCard.rectTranform.localScale = PhomConstants.SCALE_CARD;
                xCard = xStart + i * DISTANCE_CARD_SMALL;
                yCard = 0;
                phomCard.localPos = new Vector2(xCard, yCard);

                phomCard.ready = false;
                phomCard.layer = 1;
                phomCard.state = PhomCardState.Hit;
                phomCard.ofPhom = -1;

                // Values are copied from the passed card onto the hand card object before it
                // leaves cardInHands for cardRemains.
                Card card = phomHand.Cards[i];
                phomCard.Number = card.Number;
                phomCard.Id = card.Id;
                phomCard.Suite = card.Suite;
                phomCard.Image = card.Image;

                phomCard.name = phomCard.number.ToString();
                phomCard.GetComponent<Image>().sprite = phomCard.image;

                cardRemains.Cards.Add(phomCard);
                cardInHands.Cards.Remove(phomCard);

                phomCard.Move(phomCard.localPos.x, phomCard.localPos.y, 1f);
            }
        }
    }
    #endregion

    #region HẠ TỔ ,HẠ PHỎM
    // Khi user có thể tạo cây mới ko
    public bool CanCreatePhom(PhomHand hand)
    {
        // A group that is not a meld is rejected outright.
        if (hand.IsPhom() == false)
        {
            return false;
        }

        for (int i = 0; i < phoms.Count; i++)
        {
            // At the first meld holding a caught card that shares cards with the new hand and
            // would stop being a meld without them, the answer is decided: true only if the new
            // hand contains that whole meld.
            if (phoms[i].ExistCardCatch())
            {
                List<PhomCard> cardLikes = phoms[i].LikeHandByCard(hand);
                if (cardLikes.Count > 0)
                {
                    PhomHand phomHand = phoms[i].CloneHand();
                    for (int k = 0; k < cardLikes.Count; k++)
                    {
                        phomHand.DeleteCardBy(cardLikes[k].id);
                    }
                    if (phomHand.IsPhom() == false)
                    {
                        if (hand.ContainHand(phoms[i]))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

            }
        }
        // With no such conflicting meld, any valid meld is accepted.
        return true;
    }

    // User hạ bài, người chơi khác biết
    public void CreatePhom(List<PhomCard> cards)
    {
        // The new group is sorted by id, then each existing meld loses the cards it shares with
        // it; a meld still valid after that is kept trimmed, otherwise removed, and i advances
        // only when nothing was removed because RemoveAt shifts the next meld into slot i.
        PhomHand phomHand = new PhomHand(cards);
        phomHand.SortById();
        int i = 0;
        while (i < phoms.Count)
        {
            List<PhomCard> cardLikes = phoms[i].LikeHandByCard(phomHand);
            if (cardLikes.Count > 0)
            {
                PhomHand hand = phoms[i].CloneHand();
                for (int k = 0; k < cardLikes.Count; k++)
                {
                    hand.DeleteCardBy(cardLikes[k].id);
                }
                if (hand.IsPhom())
                {
                    phoms[i] = hand;
                    i++;
                }
                else
                {
                    phoms.RemoveAt(i);
                }
            }
            else
            {
                i++;
            }
        }

        // The new meld goes last, so its index is phoms.Count - 1.
        phoms.Add(phomHand);

        // ofPhom is reset and then set to the index of the first meld containing each hand card,
        // or left at -1 for a free card.
        for (int j = 0; j < cardInHands.Cards.Count; j++)
        {
            cardInHands.Cards[j].ofPhom = -1;
        }

        for (int j = 0; j < cardInHands.Cards.Count; j++)
        {
            for (int k = 0; k < phoms.Count; k++)
            {
                if (phoms[k].IsExistInHand(cardInHands.Cards[j]))
                {
                    cardInHands.Cards[j].ofPhom = k;
                    break;
                }
            }
        }
        // Cards in a meld are grayed; free cards are white.
        for (int j = 0; j < cardInHands.Cards.Count; j++)
        {
            if (cardInHands.Cards[j].ofPhom >= 0)
            {
                cardInHands.Cards[j].GetComponent<Image>().color = Color.gray;
            }
            else
            {
                cardInHands.Cards[j].GetComponent<Image>().color = Color.white;
            }
        }

        // Orders the hand by descending ofPhom, then ascending id, so the newest meld comes first
        // and free cards (-1) last. Example: ofPhom values [-1, 0, 1] end as [1, 0, -1].
        for (int j = 0; j < cardInHands.Cards.Count - 1; j++)
        {
            for (int k = j + 1; k < cardInHands.Cards.Count; k++)
            {
                if ((cardInHands.Cards[j].ofPhom < cardInHands.Cards[k].ofPhom) || (cardInHands.Cards[j].ofPhom == cardInHands.Cards[k].ofPhom && cardInHands.Cards[j].id > cardInHands.Cards[k].id))
                {
                    PhomCard card = cardInHands.Cards[j];
                    cardInHands.Cards[j] = cardInHands.Cards[k];
                    cardInHands.Cards[k] = card;
                }
            }
        }
        ChangePositionCard(cardInHands.Cards, DISTANCE_CARD_NORMAL);
    }

    // hiển thị thằng khác đánh ai, show cho người chơi khác biết
    public override void ShowPhom(List<PhomHand> hands)
    {
        // Replaces phoms entirely: each listed card is found in the hand by id, moved under
        // objPhomCards[i] at j small spacings, given the passed values and removed from
        // cardInHands, so objPhomCards needs at least as many entries as there are groups.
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

                PhomCard phomCard = GetCardInHandBy(hands[i].Cards[j].id);
                phomCard.transform.parent = objPhomCards[i].transform;

                phomCard.rectTranform.localScale = PhomConstants.SCALE_CARD;

                phomCard.localPos = new Vector2(xCard, yCard);

                phomCard.id = hands[i].Cards[j].id;
                phomCard.number = hands[i].Cards[j].number;
                phomCard.suite = hands[i].Cards[j].suite;
                phomCard.image = hands[i].Cards[j].image;

                phomCard.state = PhomCardState.Hit;

                phomCard.name = phomCard.number.ToString();
                phomCard.GetComponent<Image>().color = Color.white;
                phomCard.Move(phomCard.localPos.x, phomCard.localPos.y, 1f);
                cardInHands.Cards.Remove(phomCard);

                hand.Cards.Add(phomCard);
            }
            phoms.Add(hand);
        }
        // The remaining hand is re-laid once, after all groups are placed.
        ChangePositionCard(cardInHands.Cards, DISTANCE_CARD_NORMAL);
    }
    #endregion

    #region Ả BÀI, Ả PHỎM

    // User có thể ả bài hay ko
    public bool CanSendCard()
    {
        // Tests every hand card against every meld of every player in playerInRooms, this player
        // included, by adding it to a clone; true on the first clone that passes IsPhom, false if
        // none does or the hand is empty.
        for (int i = 0; i < cardInHands.Cards.Count; i++)
        {
            for (int j = 0; j < gamePhom.playerInRooms.Count; j++)
            {
                for (int k = 0; k < gamePhom.playerInRooms[j].Phoms.Count; k++)
                {
                    PhomHand hand = gamePhom.playerInRooms[j].Phoms[k].CloneHand();
                    hand.Cards.Add(cardInHands.Cards[i]);
                    if (hand.IsPhom())
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    #endregion

    #region HỖ TRỢ
    // Lấy thứ tự của card trong tay
    public int GetIndexCardInPlayer(int id)
    {
        // Returns the list index, or -1 when no hand card has that id; Hit uses this index for
        // RemoveAt.
        for (int i = 0; i < CardInHands.Cards.Count; ++i)
        {
            if (cardInHands.Cards[i].id == id)
            {
                return i;
            }
        }
        return -1;
    }

    // Thiết lập trạng thái bài
    public void SetAllCardIdle()
    {
        // Clears only the ready flag; state, layer and position are untouched.
        for (int i = 0; i < CardInHands.Cards.Count; ++i)
        {
            CardInHands.Cards[i].ready = false;
        }
    }

    // Lấy card trong tay player theo id, trả về con bài
    public PhomCard GetCardInHandBy(int id)
    {
        // Linear search by id that returns null when absent, so callers that use the result
        // directly expect the id to be in the hand.
        for (int i = 0; i < CardInHands.Cards.Count; ++i)
        {
            if (cardInHands.Cards[i].id == id)
            {
                return cardInHands.Cards[i];
            }
        }
        return null;
    }

    // Kiểm tra có tồn tại phom trên tay nguowfi chơi hay ko
    public bool ExistPhom()
    {
        // Melds already formed count first; otherwise PhomUtility.ExistPhom looks for one among
        // the whole hand, caught cards included.
        if (phoms.Count > 0)
        {
            return true;
        }

        if (PhomUtility.ExistPhom(cardInHands.Cards))
        {
            return true;
        }
        return false;
    }
    #endregion

    #region XỬ LỮ CHO TÍNH NĂNG MỚI

    // show tất cả card của user
    public override void PrepareShowCard()
    {
        // Hides the hit and meld areas so only the shown cards stay visible; ClearCard turns them
        // back on.
        objCardHits.SetActive(false);
        objPhoms.SetActive(false);
    }

    // Dọn dẹp toan bộ card
    public void ClearAllCard()
    {
        // Empties the five card lists only; the card objects are not destroyed here, and areas
        // hidden by PrepareShowCard stay hidden.
        CardHits.Cards.Clear();
        CardCatchs.Cards.Clear();
        Phoms.Clear();
        CardInHands.Cards.Clear();
        CardRemains.Cards.Clear();
    }

    // Dọn dẹp card trên bảng, trên phỏm, trên đánh
    public override void ClearCard()
    {
        // Same emptying as ClearAllCard, plus reactivating the hit and meld areas that
        // PrepareShowCard hid.
        CardHits.Cards.Clear();
        CardCatchs.Cards.Clear();
        Phoms.Clear();
        CardInHands.Cards.Clear();
        CardRemains.Cards.Clear();
        objCardHits.SetActive(true);
        objPhoms.SetActive(true);
    }
    #endregion
}
