/*
 * Plays a big-win animation by creating it under this transform, awaiting it, then destroying it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 获取prefab
/// </summary>
public class BigWinLoaderTransform : BigWinBase
{
    public BigWinLoader loader;

    public override IEnumerator ShowWin(WinType winType, int score)
    {
        var anim = loader.Load(transform, false);
        yield return anim.ShowWin(winType, score);
        // Runs only once the anim's ShowWin coroutine has finished.
        loader.Destroy();
    }
}
