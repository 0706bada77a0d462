using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small UI effects: fading an image in or out, and counting a money text to its new value.
/// </summary>
public class EffectSimple
{
    const int STEPS = 10;

    public IEnumerator EffectIncreaseAlpha(Image image)
    {
        for (int i = 1; i <= STEPS; i++)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, (float)i / STEPS);
            yield return null;
        }
    }

    public IEnumerator EffectReduceAlpha(Image image)
    {
        for (int i = STEPS - 1; i >= 0; i--)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, (float)i / STEPS);
            yield return null;
        }
    }

    /// <summary>
    /// Counts the text from the money it shows to that money plus (increase) or minus the amount.
    /// </summary>
    public void EffectChangeValueMoney(bool increase, Text text, long money, MonoBehaviour context)
    {
        context.StartCoroutine(ChangeValueMoney(increase, text, money));
    }

    IEnumerator ChangeValueMoney(bool increase, Text text, long money)
    {
        long from = long.Parse(Utility.ConvertStringToLong(text.text));
        long to = increase ? from + money : from - money;
        for (int i = 1; i <= STEPS; i++)
        {
            text.text = Utility.ConvertMoneyFormat(from + (to - from) * i / STEPS);
            yield return null;
        }
    }
}
