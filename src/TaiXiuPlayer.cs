using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player in the dice room: the chips of their bets on the table.
/// </summary>
public class TaiXiuPlayer
{
    public List<GameObject> chips = new List<GameObject>();
}
