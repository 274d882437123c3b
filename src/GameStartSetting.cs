using UnityEngine;

/// <summary>
/// GameStartSetting.
/// </summary>
public class GameStartSetting : MonoBehaviour
{
}
