/*
 * Holds shared static helpers: the player's data in the public SFSObject DataUser, money text in
 * both directions, and a sprite cache keyed by resource path. ConvertMoneyFormat and
 * ConvertStringToLong are opposite steps: the first writes dot-grouped text and the second strips
 * it back to digits. Every sprite getter builds a Resources path and goes through GetSprite.
 * LoadIconGame and LoadAvatarGame only warm that cache, with icons 1 to 7 and avatars 1 to 10.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using Sfs2X.Entities.Data;

/// <summary>
/// Shared helpers: the player's SmartFox login data, money text and the icon sprites.
/// </summary>
public class Utility
{
    public enum TypeChat { Image, ImageSimple, Text }
    public enum OrderGame { Tier0, Tier1, Tier2, Tier3 }

    public class TypeEffectNoti
    {
        public const int HIGH_LIGHT = 1;
    }

    public static SFSObject DataUser;
    static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    /// <summary>
    /// Dots group thousands and a comma marks decimals whatever the device culture, so 1234567 is
    /// written as "1.234.567" and -1500 as "-1.500".
    /// </summary>
    static NumberFormatInfo moneyFormat = new NumberFormatInfo { NumberGroupSeparator = ".", NumberDecimalSeparator = "," };

    /// <summary>
    /// 1000000 → "1.000.000".
    /// </summary>
    public static string ConvertMoneyFormat(long money)
    {
        return money.ToString("#,0", moneyFormat);
    }

    /// <summary>
    /// Keeps the digits and the sign: "1.000.000" → "1000000"; no digits → "0".
    /// </summary>
    public static string ConvertStringToLong(string money)
    {
        StringBuilder digits = new StringBuilder();
        foreach (char c in money ?? string.Empty)
        {
            // A minus is kept only before the first kept character: "-1.500" gives "-1500", "--5"
            // gives "-5", and "1-2" gives "12".
            if (char.IsDigit(c) || (c == '-' && digits.Length == 0))
            {
                digits.Append(c);
            }
        }
        // The result is still text; a lone "-" also becomes "0", and no check limits the digits to
        // long's range.
        return digits.Length == 0 || digits.ToString() == "-" ? "0" : digits.ToString();
    }

    public static void LoadIconGame()
    {
        for (int i = 1; i <= 7; i++)
        {
            GetIconGame(i);
        }
    }

    public static void LoadAvatarGame()
    {
        for (int i = 1; i <= 10; i++)
        {
            GetAvatarGame(i);
        }
    }

    public static Sprite GetIconGame(int gameKind)
    {
        return GetSprite("IconGame/" + gameKind);
    }

    public static Sprite GetAvatarGame(int avatar)
    {
        return GetSprite("Avatar/" + avatar);
    }

    public static Sprite GetIconChatEmotion(int index)
    {
        return GetSprite("Chat/Emotion/" + index);
    }

    public static Sprite GetIconChatSimpleText(int index)
    {
        return GetSprite("Chat/SimpleText/" + index);
    }

    static Sprite GetSprite(string path)
    {
        Sprite sprite;
        // A failed load is stored as null too, so a missing resource is looked up once and then
        // returns null from the cache.
        if (!sprites.TryGetValue(path, out sprite))
        {
            sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
            sprites[path] = sprite;
        }
        return sprite;
    }
}
