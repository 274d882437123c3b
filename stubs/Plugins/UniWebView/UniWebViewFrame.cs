// Stand-in for the UniWebView plug-in: UniWebViewFrame, the component that marks the area of the
// screen where a web view is shown. There is no web view in the stand-in: the component only
// sits on its GameObject.
using UnityEngine;

public class UniWebViewFrame : MonoBehaviour
{
}
