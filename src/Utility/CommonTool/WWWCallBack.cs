using UnityEngine;

namespace Utility.CommonTool
{
    /// <summary>
    /// Called with the finished download.
    /// </summary>
    public delegate void WWWCallBack(WWW www);
}
