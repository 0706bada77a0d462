using Sfs2X.Entities.Data;

/// <summary>
/// Handles one command from the game server on a table.
/// </summary>
public abstract class SFSResponse
{
    protected GameManager gameManager;

    public SFSResponse()
    {
    }

    public abstract void ExcuteCMD(ISFSObject dataObj, string cmd, GameManager gameManager);
}
