using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily gift panel: the day of the week and its money.
/// </summary>
public class EventDayOfWeek : MonoBehaviour
{
    public int eventId;
    public int eventType;
    public string gameKey;
    public Text txtDay;
    public Text txtMoney;

    public void Show(int day, long money)
    {
        txtDay.text = day.ToString();
        txtMoney.text = Utility.ConvertMoneyFormat(money);
    }
}
