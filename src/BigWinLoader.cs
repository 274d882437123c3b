/*
 * A LoaderComponent for BigWinAnim that exposes its serialized prototype.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class BigWinLoader : LoaderComponent<BigWinAnim>
{
    public BigWinAnim prototype { get { return bcn; } }
}
