/// <summary>
/// The logged-in player.
/// </summary>
public class UserModel
{
    public string IdUser { get; set; }
    public string UserName { get; set; }
    public string CtvId { get; set; }
}
