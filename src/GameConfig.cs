/*
 * Plain holder for a server path, a file server path and a game version string.
 */
using UnityEngine;

public class GameConfig
{
    public string serverPath;
    public string fileServerPath;
    public string gameVersion;
}
