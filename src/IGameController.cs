/*
 * Lets a controller be told the server is about to close, passing it an onGameIdle callback.
 */
using System;
using UnityEngine;

public interface IGameController
{
    void OnServerWaitClose(Action onGameIdle);
}
