/*
 * Another player's seat. Once the deal finishes, the cards are fanned straight into the small show
 * area. FlipCard swaps the card sprite directly from gameCao.Deck instead of playing a turn
 * animation. FlipAllCard sets the face of each card not yet shown, then sets opened to 3 outright.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CaoOpponent : CaoPlayer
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
        float newPositionX;
        float newPositionY;
        float rotate;
        for (int i = 0; i < this.cardInHands.Count; i++)
        {
          
            // Same fan as the local player's ShowCard: x of -20, 0 and 20, z rotation of 20, 0 and
            // -20 degrees, and the outer cards 3 units lower.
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
            this.cardInHands[i].transform.parent = this.objCardShows.transform;          
            this.cardInHands[i].Move(this.cardInHands[i].localPos.x, this.cardInHands[i].localPos.y,CaoConstants.TIME_CARD_MOVE,true);
            iTween.RotateTo(this.cardInHands[i].gameObject, iTween.Hash("z", rotate, "time", 1f, "islocal", true));           
        }       
    }
    /// <summary>
    /// Turns the card edge-on, swaps the sprite at the midpoint, then starts the turn back without
    /// waiting for it to finish.
    /// </summary>
    public IEnumerator Flip(CaoCard caoCard, Sprite image)
    {
        iTween.RotateTo(caoCard.gameObject, iTween.Hash("y", 90, "time", CaoConstants.TIME_FLIP_CARD, "islocal", true));
        yield return new WaitForSeconds(CaoConstants.TIME_FLIP_CARD);
        caoCard.GetComponent<Image>().sprite = image;
        iTween.RotateTo(caoCard.gameObject, iTween.Hash("y", 0, "time", CaoConstants.TIME_FLIP_CARD, "islocal", true));      
    }

    public override void FlipCard(int idCard, int index)
    {
        CaoCard caoCard = this.cardInHands[index];     
        if (caoCard.isShow != true)
        {
            // opened counts only cards that were face down, so a repeated flip of the same index
            // is ignored.
            this.opened++;
            caoCard.isShow = true;
            caoCard.number = this.gameCao.Deck.Cards[idCard].number;
            caoCard.GetComponent<Image>().sprite = this.gameCao.Deck.Cards[idCard].image;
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
                caoCard.GetComponent<Image>().sprite = this.gameCao.Deck.Cards[idCards[i]].image;
            }
        }
        this.opened = 3;     
    }
}
