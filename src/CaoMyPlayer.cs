/*
 * The local player's seat. After dealing, the cards are laid out full size in a spaced row and
 * made clickable, so the player can flip them one at a time. Each flip is animated as a quarter
 * turn, a sprite swap and a turn back. FlipCard and FlipAllCard look up each card's face in
 * gameCao.Deck by card id and count opened cards. ShowCard later fans the hand into the small show
 * area, the same way opponents' cards are shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CaoMyPlayer : CaoPlayer
{
    public override void SetPlayer(string _idUser, int _order)
    {
        this.Init();
        this.opened = 0;
        this.IsEmpty = false;
        this.IdUser = _idUser;
        this.order = _order;
    }
    public override void DealCardDone()
    {
        int totalCardInHand = this.cardInHands.Count;
        // Centers the row on zero: with 3 cards and spacing 110, max is -110, giving x positions
        // -110, 0 and 110.
        float max = -(totalCardInHand - 1) / 2.0f * CaoConstants.MY_SPACE_CARD ;
        float newPositionX = 0;
        float newPositionY = 0;
        for (int i = 0; i < this.cardInHands.Count; i++)
        {            
            newPositionX =  max + (i * CaoConstants.MY_SPACE_CARD);
            newPositionY = CaoConstants.LOCAL_POSITON_CARD_IDLE;
            // Buttons were disabled at deal time and are enabled here, so face-down cards can be
            // clicked to request a flip.
            this.cardInHands[i].GetComponent<Button>().enabled = true;
            this.cardInHands[i].localPos = new Vector2(newPositionX, newPositionY);
            this.cardInHands[i].transform.localScale = CaoConstants.MY_SCALE_CARD;
            this.cardInHands[i].Move(this.cardInHands[i].localPos.x, this.cardInHands[i].localPos.y,CaoConstants.TIME_CARD_MOVE,true);            
        }
        this.objUI.SetActive(false);
    }
    public IEnumerator Flip(CaoCard caoCard, Sprite image)
    {       
        iTween.RotateTo(caoCard.gameObject, iTween.Hash("y", 90, "time", CaoConstants.TIME_FLIP_CARD, "islocal", true));
        // Waits until the card is edge-on at 90 degrees before swapping the sprite, so the face
        // change is not seen, then rotates it back to 0.
        yield return new WaitForSeconds(CaoConstants.TIME_FLIP_CARD);
        caoCard.GetComponent<Image>().sprite = image;
        iTween.RotateTo(caoCard.gameObject, iTween.Hash("y", 0, "time", CaoConstants.TIME_FLIP_CARD, "islocal", true));      
        yield return new WaitForSeconds(CaoConstants.TIME_FLIP_CARD);
    }
   
    public override void FlipCard(int idCard, int index)
    {
        CaoCard caoCard = this.cardInHands[index];        
        if (caoCard.isShow != true)
        {
            this.opened++;
            caoCard.isShow = true;
            // Disabling the button stops a shown card from sending further flip requests.
            caoCard.GetComponent<Button>().enabled = false;
            caoCard.number = this.gameCao.Deck.Cards[idCard].number;
            StartCoroutine(Flip(caoCard, this.gameCao.Deck.Cards[idCard].image));
        }
    }
    public override void FlipAllCard(int[] idCards)
    {
        for (int i = 0; i < idCards.Length; i++)
        {
            CaoCard caoCard = this.cardInHands[i];
            if (caoCard.isShow != true)
            {
                caoCard.number = this.gameCao.Deck.Cards[idCards[i]].number;
                // FlipCard also increments opened for each card it turns, but the count is
                // overwritten with 3 after the loop.
                this.FlipCard(idCards[i], i);
            }
        }
        this.opened = 3;
    }
    public void ShowCard()
    {
        float newPositionX;
        float newPositionY;
        float rotate;
        for (int i = 0; i < this.cardInHands.Count; i++)
        {

            // Fan layout: the first card sits at x -20 tilted 20 degrees, the middle card is flat
            // at 0, and every later card sits at x 20 tilted -20; the outer cards drop 3 units.
            if (i == 0)
            {
                newPositionX = -CaoConstants.SPACE_CARD;
                newPositionY = -3;
                rotate = CaoConstants.SPACE_CARD;
            }
            else if (i == 1)
            {
                newPositionX = 0;
                newPositionY = 0;
                rotate = 0;
            }
            else
            {
                newPositionX = CaoConstants.SPACE_CARD;
                rotate = -CaoConstants.SPACE_CARD;
                newPositionY = -3;
            }
            this.cardInHands[i].localPos = new Vector2(newPositionX, newPositionY);
            // Reparenting under objCardShows before the move makes the local target relative to
            // the show area rather than the hand.
            this.cardInHands[i].transform.parent = this.objCardShows.transform;
            this.cardInHands[i].rectTranform.localScale = CaoConstants.SCALE_CARD;
            this.cardInHands[i].Move(this.cardInHands[i].localPos.x, this.cardInHands[i].localPos.y,CaoConstants.TIME_CARD_MOVE,true);
            iTween.RotateTo(this.cardInHands[i].gameObject, iTween.Hash("z", rotate, "time", 1f, "islocal", true));         
        }
        this.objUI.SetActive(true);
    }
}
