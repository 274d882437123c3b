using System;

/// <summary>
/// Checks the error code of a server reply. Success passes; any other code shows its text in a
/// message box at the place that the caller names and fails the check.
/// </summary>
public class MessageErrorCodeManager
{
    /// <summary>
    /// String-table id of the text shown for a code that MessageErrorCode does not name; the code
    /// itself is shown under it.
    /// </summary>
    private const int UNKNOWN_ERROR_STRING_ID = 1003001;

    private static MessageErrorCodeManager m_instance = null;

    public static MessageErrorCodeManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MessageErrorCodeManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// True when errorCode is success. errorCode is the code as a number, or the name of a
    /// MessageErrorCode value (what an enum value's ToString gives).
    /// </summary>
    public bool CheckReturnSucess(string errorCode, MessageBoxPos pos = MessageBoxPos.Msg)
    {
        MessageErrorCode code;
        int number;
        if (int.TryParse(errorCode, out number))
        {
            code = (MessageErrorCode)number;
        }
        else if (!Enum.TryParse(errorCode, out code))
        {
            Debuger.LogError("Unknown error code: " + errorCode);
            ShowErrorMessage(GetUnknownErrorText(errorCode), pos);
            return false;
        }

        if (code == MessageErrorCode.SUCCESS)
        {
            return true;
        }

        Debuger.LogWarning("Server error code: " + (int)code + " " + code);
        ShowErrorMessage(GetErrorText(code), pos);
        return false;
    }

    /// <summary>
    /// The code's own text when MessageErrorCode names it with a string-table id, else the unknown
    /// error text with the code.
    /// </summary>
    private string GetErrorText(MessageErrorCode code)
    {
        int stringId;
        if (int.TryParse(code.GetStringValue(), out stringId))
        {
            string text = StringTable_AMFConfig.instance.GetString(stringId);
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }
        }
        return GetUnknownErrorText(((int)code).ToString());
    }

    private string GetUnknownErrorText(string errorCode)
    {
        string text = StringTable_AMFConfig.instance.GetString(UNKNOWN_ERROR_STRING_ID);
        return text + "\n(ERROR:" + errorCode + ")";
    }

    /// <summary>
    /// Msg shows a system box, ToLobby a lobby box, Chat a chat box; ToLogin shows a system box
    /// whose OK goes back to login.
    /// </summary>
    private void ShowErrorMessage(string text, MessageBoxPos pos)
    {
        MessageBoxUI messageBox = UIManager.instance.GetUI<MessageBoxUI>();
        switch (pos)
        {
            case MessageBoxPos.ToLobby:
                messageBox.ShowLobbyWindow(text, MessageBoxType.BOX_OK);
                break;
            case MessageBoxPos.ToLogin:
                messageBox.ShowSystemWindow(text, MessageBoxType.BOX_OK,
                    MessageHandler.instance.ClickBackToLogin);
                break;
            case MessageBoxPos.Chat:
                messageBox.ShowChatWindow(text, MessageBoxType.BOX_OK);
                break;
            default:
                messageBox.ShowSystemWindow(text, MessageBoxType.BOX_OK);
                break;
        }
    }
}
