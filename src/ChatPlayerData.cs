/// <summary>
/// Serializable record of a chat entry: sender id, party icon, name, and message text.
/// </summary>
[System.Serializable]
public class ChatPlayerData{
	public int uid;
	public int partyIcon = 1;
	public string useName = string.Empty;
	public string chatContent = string.Empty;
}
