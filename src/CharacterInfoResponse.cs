/*
 * Public fields of a character info reply. Coin, bet and score amounts are strings, and
 * gameInfoLog stays null unless assigned.
 */
using System.Collections.Generic;

public class CharacterInfoResponse
{
    public string facePhoto;
    public int level;
    public string name;
    public long cash;
    public string goldCoin;
    public string todayBet;
    public string todayScore;
    public List<GameLogInfo> gameInfoLog;
    public string luckyCoin;
    public byte playerIdentityType;
    public int errorCode;
}
