using UnityEngine.Networking;

namespace Utility.CommonTool
{
    /// <summary>
    /// Called with the finished web request.
    /// </summary>
    public delegate void WWWRedircetCallBack(UnityWebRequest www);
}
