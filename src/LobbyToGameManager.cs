using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Hands out each game's LobbyToGame flow by game name and keeps the last one handed out as the
/// current flow, the one that a seat is left through. The flows are the game's flow assets, built
/// once each from StreamingAssets/LobbyToGame.json: an entry per game names the flow class
/// ("flow") and gives the values of its serialized fields (the seat list's message ids and texts).
/// </summary>
public class LobbyToGameManager
{
    private const string FLOW_FILE = "LobbyToGame.json";

    private readonly Dictionary<string, LobbyToGame> m_Flows = new Dictionary<string, LobbyToGame>();
    private JObject m_FlowTable;

    /// <summary>
    /// The flow of the game that the player entered last.
    /// </summary>
    public LobbyToGame lobbyToGameNow { get; private set; }

    public LobbyToGame Get(string gameName)
    {
        LobbyToGame flow;
        if (!m_Flows.TryGetValue(gameName, out flow))
        {
            flow = Load(gameName);
            m_Flows.Add(gameName, flow);
        }

        lobbyToGameNow = flow;
        return flow;
    }

    private LobbyToGame Load(string gameName)
    {
        if (m_FlowTable == null)
        {
            m_FlowTable = JObject.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, FLOW_FILE)));
        }

        JObject entry = m_FlowTable[gameName] as JObject;
        if (entry == null)
        {
            throw new KeyNotFoundException(FLOW_FILE + " has no flow for game " + gameName);
        }

        LobbyToGame flow = (LobbyToGame)ScriptableObject.CreateInstance(Type.GetType((string)entry["flow"]));
        JsonUtility.FromJsonOverwrite(entry.ToString(), flow);
        flow.name = gameName;
        flow.gameName = gameName;
        return flow;
    }
}
