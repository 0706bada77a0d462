using UnityEngine;

/// <summary>
/// A Catte card on the table; made from a deck card as a copy of its id, number, suit and face.
/// </summary>
public class CatteCard : Card
{
    public RectTransform rectTranform;
    public GameObject objStrongest;
    public CatteCardState state;
    public bool ready;

    public Vector2 localPos;

    public CatteCard(Card card)
    {
        Id = card.Id;
        Number = card.Number;
        Suite = card.Suite;
        Image = card.Image;
    }

    /// <summary>
    /// The card's button: a card not yet played goes up, ready to be played, or back down.
    /// </summary>
    public void OnClick()
    {
        if (state != CatteCardState.Hit)
        {
            ready = !ready;
            Move(localPos.x, ready ? localPos.y + 20 : localPos.y, 0.2f, true);
        }
    }

    public void Move(float x, float y, float time, bool isLocal)
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", x, "y", y, "time", time, "islocal", isLocal));
    }
}
