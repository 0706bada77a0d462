using UnityEngine;

/// <summary>
/// A Phom card on the table; made from a deck card as a copy of its id, number, suit and face.
/// ofPhom is the index of the meld it belongs to, -1 for none.
/// </summary>
public class PhomCard : Card
{
    public RectTransform rectTranform;
    public GameObject objCatch;
    public PhomCardState state;
    public Vector2 localPos;
    public bool ready;
    public int layer;
    public int ofPhom = -1;

    public PhomCard(Card card)
    {
        Id = card.Id;
        Number = card.Number;
        Suite = card.Suite;
        Image = card.Image;
        ofPhom = -1;
    }

    /// <summary>
    /// The card's button: a card not yet played goes up, ready to be played, or back down.
    /// </summary>
    public void OnClick()
    {
        if (state != PhomCardState.Hit)
        {
            ready = !ready;
            Move(localPos.x, ready ? localPos.y + 20 : localPos.y, 0.2f);
        }
    }

    public void Move(float x, float y, float time, bool isLocal)
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", x, "y", y, "time", time, "islocal", isLocal));
    }

    public void Move(float x, float y, float time)
    {
        Move(x, y, time, true);
    }

    public void Move(float x, float y)
    {
        Move(x, y, 1f, true);
    }
}
