// The stand-in for the game's server: logging in, the character list, creating a character and
// the push-notice lock. The account logs in with the login code that the account platform gave
// it (CPlayerLoginZoneRequest with no character), then a character logs into the lobby with the
// same code and its GUID; a character logged in elsewhere is kicked (KICK_BY_RELOGIN). To move to a
// game's module and back, the character switches zone and logs into the zone with the code that
// the switch gave. A character's name is checked as the client's CreatePlayerUI checks it
// (at most 12 units, a character of more than one UTF-8 byte counting 2), must begin and end with
// a letter or digit, and must be unused (MessageErrorCode). A character that dropped during an
// offline auto play (Seats.PlayOffline) shows so in the list, and its login brings the result.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Accounts
    {
        /// <summary>
        /// The lobby's zone: the module the lobby's requests go to (the login result's zone id).
        /// </summary>
        public const string LOBBY_ZONE = "lobby";

        /// <summary>
        /// The login result for a code or character that is not known.
        /// </summary>
        private const int LOGIN_FAILED = 0;

        private static HashSet<string> s_zones;

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_PLAYER_LOGIN_ZONE_REQUEST, LoginZone);
            server.On(MessageTypeID.C_ACCOUNT_CHARACTER_LIST_REQUEST, CharacterList);
            server.On(MessageTypeID.C_ACCOUNT_CHARACTER_CREATE_REQUEST, CreateCharacter);
            server.On(MessageTypeID.C_UPDATE_LOCK_PLAYER_AND_DEVICE_TOKEN_REQUEST, LockPush);
            server.On(MessageTypeID.C_PLAYER_SWITCH_ZONE_REQUEST, SwitchZone);
        }

        /// <summary>
        /// The zones a character may switch to: the lobby and the modules of the games (the
        /// game's own basic settings table, StreamingAssets/BasicSettingBin.json).
        /// </summary>
        private static HashSet<string> Zones()
        {
            if (s_zones == null)
            {
                s_zones = new HashSet<string> { LOBBY_ZONE };
                JObject games = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(UnityEngine.Application.streamingAssetsPath, "BasicSettingBin.json")))["gameInfoMap"];
                foreach (KeyValuePair<string, JToken> game in games)
                    s_zones.Add(game.Value.Value<string>("moduleId"));
            }
            return s_zones;
        }

        /// <summary>
        /// A character moves to another zone (a game's module, or back to the lobby): the server
        /// hands out a code, which the zone login (C_PLAYER_LOGIN_ZONE_REQUEST with the
        /// character's GUID) then takes on this connection.
        /// </summary>
        private static void SwitchZone(Connection connection, object message)
        {
            if (connection.Character == null)
                return;
            CPlayerSwitchZoneRequest request = (CPlayerSwitchZoneRequest)message;
            SPlayerSwitchZoneResponse response = new SPlayerSwitchZoneResponse();
            if (request.getTargetZoneId() == null || !Zones().Contains(request.getTargetZoneId()))
            {
                response.setErrorCode(Errors.ZONE_NOT_EXIST);
                connection.Send(MessageTypeID.S_ZONE_SWITCH_VERIFYCODE_RESPONSE, response);
                return;
            }
            connection.NextZone = request.getTargetZoneId();
            connection.ZoneCode = Guid.NewGuid().ToString("N");
            response.setErrorCode(Errors.SUCCESS);
            response.setVerifyCode(connection.ZoneCode);
            connection.Send(MessageTypeID.S_ZONE_SWITCH_VERIFYCODE_RESPONSE, response);
        }

        private static void LoginZone(Connection connection, object message)
        {
            CPlayerLoginZoneRequest request = (CPlayerLoginZoneRequest)message;
            SPlayerLoginZoneResult result = new SPlayerLoginZoneResult();
            result.setServerTime(World.Now);

            // The login into the zone that the character switched to.
            Character current = connection.Character;
            if (current != null && connection.ZoneCode != null && request.getVerifyCode() == connection.ZoneCode && connection.World.FindCharacter(request.getUserId()) == current)
            {
                current.Zone = connection.NextZone;
                connection.ZoneCode = null;
                result.setResult((int)MessageErrorCode.SUCCESS);
                result.setPlayer(SimplePlayer(current));
                connection.Send(MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, result);
                return;
            }

            Account account = connection.World.FindAccountByLoginCode(request.getVerifyCode());
            if (account == null)
            {
                result.setResult(LOGIN_FAILED);
                connection.Send(MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, result);
                return;
            }

            if (request.getUserId() == null)
            {
                if (connection.Character != null)
                    Logout(connection);
                connection.Account = account;
                result.setResult((int)MessageErrorCode.SUCCESS);
                connection.Send(MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, result);
                return;
            }

            Character character = connection.World.FindCharacter(request.getUserId());
            if (character == null || character.Account != account)
            {
                result.setResult((int)MessageErrorCode.ACCOUNT_CHARACTER_NOT_EXIST);
                connection.Send(MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, result);
                return;
            }

            // The character logged in elsewhere is told why and dropped.
            Connection other = character.Connection;
            if (other != null && other != connection && !other.IsClosed)
            {
                other.Send(MessageTypeID.S_PLAYER_KICK, (int)KickStatu.KICK_BY_RELOGIN, connection);
                other.Character = null;
                other.Close();
            }
            bool again = connection.Character == character;
            if (connection.Character != null && !again)
                Logout(connection);

            connection.Account = account;
            connection.Character = character;
            character.Connection = connection;
            character.Zone = LOBBY_ZONE;
            CountLoginDay(character);

            result.setResult((int)MessageErrorCode.SUCCESS);
            result.setPlayer(SimplePlayer(character));
            connection.Send(MessageTypeID.S_PLAYER_LOGIN_ZONE_RESULT, result);
            if (character.OfflineSpin != null)
                connection.Send(MessageTypeID.S_OFFLINE_SPIN_RESULT, character.OfflineSpin);
            character.OfflineSpin = null;
            if (!again)
            {
                Chat.OnLogin(connection.Server, character);
                Social.OnLogin(connection.Server, character);
            }
        }

        /// <summary>
        /// The connection's character goes offline (its connection ended, or it logs in again).
        /// </summary>
        public static void Logout(Connection connection)
        {
            Character character = connection.Character;
            connection.Character = null;
            if (character != null && character.Connection == connection)
            {
                character.Connection = null;
                Seats.PlayOffline(connection.World, character);
                Chat.OnLogout(connection.Server, character);
                Social.OnLogout(connection.Server, character);
            }
        }

        /// <summary>
        /// The days in a row that the character has logged in.
        /// </summary>
        private static void CountLoginDay(Character character)
        {
            DateTime today = DateTime.UtcNow.Date;
            if (character.LastLoginDay == today)
                return;
            character.ContinuousLoginCount = character.LastLoginDay == today.AddDays(-1) ? character.ContinuousLoginCount + 1 : 1;
            character.LastLoginDay = today;
        }

        /// <summary>
        /// The character as the login result carries it.
        /// </summary>
        public static SSimplePlayer SimplePlayer(Character character)
        {
            SSimplePlayer player = new SSimplePlayer();
            player.setZoneId(character.Zone);
            player.setGuid(character.Guid);
            player.setStrGuid(character.GuidString);
            player.setAccountId(character.Account.Id);
            player.setName(character.Name);
            player.setLevel(character.Level);
            player.setVip(character.Vip);
            player.setVipExp(character.VipExp);
            player.setContinuousLoginCount(character.ContinuousLoginCount);
            player.setFacephoto(character.FacePhoto);
            player.setTrialAccount(false);
            player.setGoldCoin(Coins(character.GoldCoin));
            player.setTrialCoin(Coins(character.TrialCoin));
            player.setLuckyCoin(Coins(character.LuckyCoin));
            List<ItemField> items = new List<ItemField>();
            foreach (KeyValuePair<string, int> item in character.Items)
            {
                ItemField field = new ItemField();
                field.setItemId(item.Key);
                field.setCount(item.Value);
                items.Add(field);
            }
            player.setItemFields(items);
            player.setItems(new List<SSimpleItem>(character.HeldItems.Values));
            player.setSilentExpireTime(character.SilentExpireTime);
            player.setinviteCode(character.InviteCode);
            player.setTotalExp(Coins(character.TotalExp));
            player.setCurrentExp(Coins(Levels.CurrentExp(character)));
            player.setToNextLevelExp(Coins(Levels.LevelUpNeedBet));
            player.setGender(character.Gender);
            player.setCrystal(character.Crystal);
            player.setBanTalkTime(character.BanTalkTime);
            player.isVerifiedMember = character.Account.Verified;
            player.useInviteCode = character.UsedInviteCode;
            return player;
        }

        /// <summary>
        /// Tells the character's client the new values of its attributes (S_PLAYER_UPDATE_ATTRIBUTE),
        /// while answering a request of the from connection.
        /// </summary>
        public static void TellAttributes(Character character, Connection from, params int[] types)
        {
            if (!character.IsOnline)
                return;
            List<UpdateAttribute> list = new List<UpdateAttribute>();
            foreach (int type in types)
            {
                UpdateAttribute attribute = new UpdateAttribute();
                attribute.type = type;
                attribute.value = AttributeValue(character, type);
                list.Add(attribute);
            }
            character.Connection.Send(MessageTypeID.S_PLAYER_UPDATE_ATTRIBUTE, list, from);
        }

        private static string AttributeValue(Character character, int type)
        {
            switch (type)
            {
                case PlayerAttributeType.GOLD_COIN:
                    return Coins(character.GoldCoin);
                case PlayerAttributeType.TRIAL_COIN:
                    return Coins(character.TrialCoin);
                case PlayerAttributeType.NAME:
                    return character.Name;
                case PlayerAttributeType.SILENT_EXPIRE_TIME:
                    return character.SilentExpireTime.ToString();
                case PlayerAttributeType.LEVEL:
                    return character.Level.ToString();
                case PlayerAttributeType.TOTAL_EXP:
                    return Coins(character.TotalExp);
                case PlayerAttributeType.EXP_IN_CURRENT_LEVEL:
                    return Coins(Levels.CurrentExp(character));
                case PlayerAttributeType.EXP_TO_NEXT_LEVEL:
                    return Coins(Levels.LevelUpNeedBet);
                default:
                    throw new ArgumentException("no value kept for attribute " + type);
            }
        }

        /// <summary>
        /// A coin amount as the messages carry it: a decimal string.
        /// </summary>
        public static string Coins(decimal amount)
        {
            return amount.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        private static void CharacterList(Connection connection, object message)
        {
            Account account = connection.Account;
            if (account == null)
                return;
            connection.Send(MessageTypeID.S_ACCOUNT_CHARACTER_LIST_RESPONSE, CharacterListOf(account));
        }

        private static SAccountCharacterListResponse CharacterListOf(Account account)
        {
            SAccountCharacterListResponse response = new SAccountCharacterListResponse();
            response.characters = new List<CharacterSampleInfo>();
            foreach (Character character in account.Characters)
            {
                CharacterSampleInfo info = new CharacterSampleInfo();
                info.guid = character.Guid;
                info.guidString = character.GuidString;
                info.name = character.Name;
                info.level = character.Level;
                info.gold = Coins(character.PlaysTrialCoin ? character.TrialCoin : character.GoldCoin);
                info.vip = character.Vip;
                info.facephoto = character.FacePhoto;
                info.isOnline = character.IsOnline;
                info.isOfflineSpin = character.OfflineSpin != null;
                info.serialNum = character.SerialNum;
                response.characters.Add(info);
            }
            response.lastLockPlayerGUID = account.LastLockPlayer;
            response.deviceToken = account.DeviceToken;
            response.bankPassword = account.BankPassword != null;
            response.hasFirstRewardPlayer = account.Characters.Exists(c => c.UsedInviteCode);
            return response;
        }

        private static void CreateCharacter(Connection connection, object message)
        {
            Account account = connection.Account;
            if (account == null)
                return;
            CAccountCharacterCreateRequest request = (CAccountCharacterCreateRequest)message;
            World world = connection.World;
            string name = request.getName() ?? string.Empty;

            Character inviter = null;
            string inviteCode = request.getInviteCode();
            MessageErrorCode error = CheckName(world, name, null);
            if (error == MessageErrorCode.SUCCESS && account.Characters.Count >= World.MAX_CHARACTERS)
                error = MessageErrorCode.ACCOUNT_CHARACTER_COUNT_REACH_MAX;
            if (error == MessageErrorCode.SUCCESS && !string.IsNullOrEmpty(inviteCode))
            {
                inviter = world.FindCharacterByInviteCode(inviteCode);
                if (inviter == null)
                    error = MessageErrorCode.ACCOUNT_INVITE_CODE_NOT_EXIST;
                else if (inviter.Account == account)
                    error = MessageErrorCode.ACCOUNT_INVITE_CODE_CANT_USE_SELF_ACCOUNT_PLAYER_CODE;
                else if (account.Characters.Exists(c => c.UsedInviteCode))
                    error = MessageErrorCode.ACCOUNT_INVITE_CODE_CANT_USE_SECOND_INVITE_CODE_IN_SAME_ACCOUNT;
                else if (account.Characters.Count > 0)
                    error = MessageErrorCode.ACCOUNT_INVITE_CODE_ONLY_FIRST_PLAYER_CAN_USE_INVITE_CODE;
            }

            if (error != MessageErrorCode.SUCCESS)
            {
                SAccountMessageData data = new SAccountMessageData();
                data.setErrorCode((int)error);
                connection.Send(MessageTypeID.S_ACCOUNT_MESSAGE, data);
                return;
            }

            Character character = world.AddCharacter(account, name, request.isGender(), string.IsNullOrEmpty(request.getFacephoto()) ? "head1" : request.getFacephoto());
            character.UsedInviteCode = inviter != null;
            if (inviter != null)
                inviter.Invitees.Add(character);
            connection.Send(MessageTypeID.S_ACCOUNT_CHARACTER_CREATE_SUCCESS, character.Guid);
        }

        /// <summary>
        /// The rules of a typed name: 1 to 12 units (NameUnits), a letter or digit first and last,
        /// no '#' (it starts the code that the server adds), and no other character that typed it
        /// (the one renamed aside).
        /// </summary>
        public static MessageErrorCode CheckName(World world, string name, Character renamed)
        {
            if (NameUnits(name) == 0 || NameUnits(name) > 12)
                return MessageErrorCode.ACCOUNT_S_MORE_THAN_NAME_LENGTH;
            if (!char.IsLetterOrDigit(name[0]) || !char.IsLetterOrDigit(name[name.Length - 1]) || name.Contains('#'))
                return MessageErrorCode.ACCOUNT_S_CAN_NOT_START_OR_END_WITH_ILLEGAL_CHARACTER;
            Character holder = world.FindCharacterByTypedName(name);
            if (holder != null && holder != renamed)
                return MessageErrorCode.ACCOUNT_CHARACTER_NAME_USED;
            return MessageErrorCode.SUCCESS;
        }

        /// <summary>
        /// The length of a name as CreatePlayerUI counts it: a character of more than one UTF-8
        /// byte counts 2, any other 1.
        /// </summary>
        public static int NameUnits(string name)
        {
            int units = 0;
            foreach (char c in name)
                units += Encoding.UTF8.GetByteCount(c.ToString()) > 1 ? 2 : 1;
            return units;
        }

        private static void LockPush(Connection connection, object message)
        {
            Account account = connection.Account;
            if (account == null)
                return;
            CUpdateLastLockPlayerAndDeviceTokenRequest request = (CUpdateLastLockPlayerAndDeviceTokenRequest)message;
            SUpdateLastLockPlayerAndDeviceTokenResponse response = new SUpdateLastLockPlayerAndDeviceTokenResponse();
            Character locked = connection.World.FindCharacter(request.getCurrentLockPlayerGUID());
            if (locked == null || locked.Account != account)
            {
                response.setErrorCode((int)MessageErrorCode.ACCOUNT_CHARACTER_NOT_EXIST);
                connection.Send(MessageTypeID.S_UPDATA_LOCK_PLAYER_AND_DEVICE_TOKEN_RESPONSE, response);
                return;
            }

            account.LastLockPlayer = locked.Guid;
            account.DeviceToken = string.IsNullOrEmpty(request.getDeviceToken()) ? null : StringTools.GetMD5ToString(request.getDeviceToken());
            response.setErrorCode((int)MessageErrorCode.SUCCESS);
            response.setLastLockPlayerGUID(locked.Guid);
            response.setLastLockPlayerGUIDString(locked.GuidString);
            response.setDeviceToken(account.DeviceToken);
            connection.Send(MessageTypeID.S_UPDATA_LOCK_PLAYER_AND_DEVICE_TOKEN_RESPONSE, response);
        }
    }
}
