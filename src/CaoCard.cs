/*
 * Represents a card on the table. It copies its identity from a Card and records its slot in the
 * hand. Clicking it asks the server to flip it, but only while it is still face down.
 */
using UnityEngine;

public class CaoCard : Card
{
	public RectTransform rectTranform;
    public Vector2 localPos;
    public bool isShow;
    public int index;

    public CaoCard(Card card)
    {
        this.Id = card.Id;
        this.Image = card.Image;
        this.Number = card.Number;
        this.Suite = card.Suite;
        this.localPos = new Vector2(0, 0);
        this.isShow = false;
    }
    public void ShowCard()
    {
        if (this.isShow == false)
        {
            // This only sends a request. Nothing here sets isShow, so the card stays face down
            // until a FlipCard override marks it shown.
            CaoSFSRequest.SendFlipCard(this.index);
        }
    }  
    public void Move(float x, float y, float time, bool isLocal)
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", x, "y", y, "time", time, "islocal", isLocal));
    }   
}
