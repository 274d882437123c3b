// The stand-in for the game's server: the characters' levels. A bet adds its coins to the
// character's experience (TotalExp), and every levelUpNeedBet coins of it (the bet that one level
// needs, in the game's level table StreamingAssets/LevelInfoBin.json, which the client reads too)
// raise the level by one; the level never falls. The client is told (with the bet's coins) the new
// experience, the part of it in the current level and the span of a level, and the level when it
// rose. What a level allows is the table's row that it reaches (playerlv: groups, Groups.Limit),
// and a gift needs the level that CommonSettings names (Gifts). A bet of a character made with an
// invite code earns the inviter the part of it that the commission range of the character's level
// gives (LevelInfo_AMFConfig), which the inviter collects into its bank (Bank).
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Levels
    {
        private static readonly decimal s_levelUpNeedBet = JObject.Parse(File.ReadAllText(Path.Combine(UnityEngine.Application.streamingAssetsPath, "LevelInfoBin.json"))).Value<decimal>("levelUpNeedBet");

        /// <summary>
        /// The experience that one level spans.
        /// </summary>
        public static decimal LevelUpNeedBet
        {
            get { return s_levelUpNeedBet; }
        }

        /// <summary>
        /// The experience gained since the character reached its level (none while its level is
        /// above what its experience reaches).
        /// </summary>
        public static decimal CurrentExp(Character character)
        {
            return Math.Max(0, character.TotalExp - character.Level * s_levelUpNeedBet);
        }

        /// <summary>
        /// A bet of the character: its experience grows by the bet, and its level by each span
        /// that the experience fills. The attributes that changed, for the client to be told.
        /// </summary>
        public static int[] AddExp(Character character, decimal bet)
        {
            if (bet <= 0 || s_levelUpNeedBet <= 0)
                return new int[0];
            character.TotalExp += bet;
            if (character.UsedInviteCode)
                character.InviteReward += bet * (decimal)LevelInfo_AMFConfig.instance.GetCommissionRate(character.Level);
            int level = (int)Math.Min(int.MaxValue, Math.Floor(character.TotalExp / s_levelUpNeedBet));
            int[] exp = { PlayerAttributeType.TOTAL_EXP, PlayerAttributeType.EXP_IN_CURRENT_LEVEL, PlayerAttributeType.EXP_TO_NEXT_LEVEL };
            if (level <= character.Level)
                return exp;
            character.Level = level;
            return new[] { PlayerAttributeType.LEVEL, exp[0], exp[1], exp[2] };
        }
    }
}
