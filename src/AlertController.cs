using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A card table's alerts (Cao, Phom, Catte): a message shown for two seconds, and the buzz.
/// </summary>
public class AlertController : MonoBehaviour
{
    public Text txtAlert;
    public GameObject effectBuzz;

    public void AlertSettingRoom(string message)
    {
        NoticeManager.instance.Appear(txtAlert.gameObject, message, txtAlert.transform.position, false, 2);
    }

    public void AlertNotEnoughMoney()
    {
        AlertSettingRoom("Bạn không đủ tiền chơi bàn này!");
    }

    public void AlertNotReady()
    {
        AlertSettingRoom("Đối thủ chưa sẵn sàng!");
    }

    public void AlertBuzz()
    {
        NoticeManager.instance.Appear(effectBuzz, false, 2);
    }
}
