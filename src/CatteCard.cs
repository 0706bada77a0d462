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

    public void Move(float x, float y, float time, bool isLocal)
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", x, "y", y, "time", time, "islocal", isLocal));
    }
}
