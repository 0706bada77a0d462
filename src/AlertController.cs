/*
 * Shows short table alerts. Each alert method passes one fixed message to AlertSettingRoom, which
 * asks NoticeManager to show txtAlert at its own position with the arguments false and 2.
 * AlertBuzz hands effectBuzz to NoticeManager in the same way. The class keeps no state beyond its
 * two scene references.
 */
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
        // Every message alert goes through this one call, so changing it changes how all of them
        // appear.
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

    public void AlertCannotCatchCard()
    {
        AlertSettingRoom("Bạn không thể ăn lá bài này!");
    }

    public void AlertCannotHitCard()
    {
        AlertSettingRoom("Bạn không thể đánh lá bài này!");
    }

    public void AlertCannotCreatePhom()
    {
        AlertSettingRoom("Các lá bài này không tạo thành phỏm!");
    }

    public void AlertCannotShowPhom()
    {
        AlertSettingRoom("Bạn không thể hạ phỏm!");
    }

    public void AlertCannotSendCard()
    {
        AlertSettingRoom("Bạn không thể gửi bài!");
    }

    public void AlertBuzz()
    {
        NoticeManager.instance.Appear(effectBuzz, false, 2);
    }
}
