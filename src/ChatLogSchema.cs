/// <summary>
/// Chat message record whose six string values are set once in the constructor and read back
/// through getters.
/// </summary>
public class ChatLogSchema{
	string _id;
	string _speaker;
	string _content;
	string _time;
	string _read;
	string _face;

	public ChatLogSchema(string id, string speaker, string content, string time, string read, string face){
		this._id = id;
		this._speaker = speaker;
		this._content = content;
		this._time = time;
		this._read = read;
		this._face = face;
	}
	public string GetID(){
		return this._id;
	}
	public string GetSpeaker(){
		return this._speaker;
	}
	public string GetContent(){
		return this._content;
	}
	public string GetTime(){
		return this._time;
	}
	public bool IsRead(){
		// Only the exact string "Y" counts as read; "y", an empty string or null give false.
		return (this._read == "Y")?true:false;
	}
	public string GetFace(){
		return this._face;
	}
}
