// The stand-in for the game's server: its state, kept in memory while it runs. Accounts (made by
// the account platform), their characters with their coins, bank, items and friends, and the
// things the lobby shows. The handlers change it only under its lock (Server.Dispatch takes it).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Account
    {
        /// <summary>
        /// What the player types to log in: the phone number or the mail address registered.
        /// </summary>
        public string Name;
        public string Password;
        public string OpenId;

        /// <summary>
        /// The code of the last platform login; the game server takes it for the account.
        /// </summary>
        public string LoginCode;
        public GUID Id;
        public readonly List<Character> Characters = new List<Character>();
        public GUID LastLockPlayer;

        /// <summary>
        /// The device token of the push notices, kept as the MD5 text that the client compares.
        /// </summary>
        public string DeviceToken;

        /// <summary>
        /// The bank password, null until the account sets one.
        /// </summary>
        public string BankPassword;
        public int BankPasswordErrors;

        /// <summary>
        /// Until when wrong passwords lock the bank (milliseconds).
        /// </summary>
        public long BankLockedUntil;

        /// <summary>
        /// The cash points bought on the account platform.
        /// </summary>
        public long CashPoint;
        public bool Verified;
        public int NextSerialNum = 1;
    }

    public class Character
    {
        public GUID Guid;
        public Account Account;

        /// <summary>
        /// The name as the client has it: the name typed, then '#' and a code of four digits that
        /// no other character on the server has (User.NickNamePure and OnlyNickName part it there).
        /// </summary>
        public string Name;

        /// <summary>
        /// The zone it is in: the lobby or a game's module.
        /// </summary>
        public string Zone;
        public bool Gender;
        public string FacePhoto;
        public int SerialNum;
        public string InviteCode;
        public bool UsedInviteCode;

        /// <summary>
        /// The characters made with its invite code, and the reward that its own play has earned
        /// the character whose code it was made with, not yet collected (Levels, Bank).
        /// </summary>
        public readonly List<Character> Invitees = new List<Character>();
        public decimal InviteReward;

        /// <summary>
        /// What its last offline spins came to (Seats.PlayOffline), until its next login shows it.
        /// </summary>
        public SOfflineSpinResultMessage OfflineSpin;
        public int Level;
        public int Vip;
        public long VipExp;
        public decimal GoldCoin;
        public decimal TrialCoin;
        public decimal LuckyCoin;
        public decimal BankCoin;
        public int Crystal;

        /// <summary>
        /// Until when a silent card or a ban keeps it from talking (milliseconds; a ban of -1 is
        /// for good).
        /// </summary>
        public long SilentExpireTime;
        public long BanTalkTime;
        public decimal TotalExp;
        /// <summary>
        /// The items held, by serial number, and their counts by item id.
        /// </summary>
        public readonly Dictionary<string, SSimpleItem> HeldItems = new Dictionary<string, SSimpleItem>();
        public readonly Dictionary<string, int> Items = new Dictionary<string, int>();
        public readonly List<GameLogInfo> GameLogs = new List<GameLogInfo>();

        public readonly List<SSimpleBankLog> Bankbook = new List<SSimpleBankLog>();

        /// <summary>
        /// The gifts it gave or got.
        /// </summary>
        public readonly List<NotifyData> GiftRecords = new List<NotifyData>();

        /// <summary>
        /// The daily wheel's turn of WheelDay: its order id, the slot drawn, and whether it was
        /// spun and its prize claimed.
        /// </summary>
        public DateTime WheelDay;
        public string WheelOrder;
        public int WheelSlot;
        public bool WheelSpun;
        public bool WheelClaimed;
        public bool VerifyRewardReceived;

        /// <summary>
        /// When the bank's monthly and weekly fees paid run out (milliseconds, 0 when none).
        /// </summary>
        public long MonthlyFeeEndTime;
        public long WeeklyFeeEndTime;

        /// <summary>
        /// The days whose fee awards were collected.
        /// </summary>
        public DateTime MonthlyAwardCollected;
        public DateTime WeeklyAwardCollected;
        public DateTime LastLoginDay;

        /// <summary>
        /// The players it added as friends, the ones it blocks, and the ones who added it and wait
        /// for its answer.
        /// </summary>
        public readonly List<Character> Friends = new List<Character>();
        public readonly List<Character> Ignores = new List<Character>();
        public readonly List<Character> Admitted = new List<Character>();

        /// <summary>
        /// The public chat channel it is in (0 while in none).
        /// </summary>
        public int ChannelId;

        /// <summary>
        /// Private lines sent to it while it was offline or had not read them yet.
        /// </summary>
        public readonly List<ChatMessage> PrivateOffline = new List<ChatMessage>();

        /// <summary>
        /// Group lines that arrived while it was offline, by group.
        /// </summary>
        public readonly Dictionary<int, List<ChatMessage>> GroupOffline = new Dictionary<int, List<ChatMessage>>();

        /// <summary>
        /// When it was last online (milliseconds), 0 for never.
        /// </summary>
        public long LastOnline;
        public int ContinuousLoginCount;

        /// <summary>
        /// The connection it is logged in on, null while offline.
        /// </summary>
        public Connection Connection;

        public string GuidString
        {
            get { return Guid.ToString(); }
        }

        public bool IsOnline
        {
            get { return Connection != null && !Connection.IsClosed; }
        }

        /// <summary>
        /// The coin the character plays with: trial coins until it has a level or VIP (as the
        /// client's UserData.CurrentCoins shows it), gold coins after.
        /// </summary>
        public bool PlaysTrialCoin
        {
            get { return !UsedInviteCode && Level <= 0 && Vip <= 0; }
        }

        /// <summary>
        /// Whether its last bet was taken in trial coins (its win is paid in them).
        /// </summary>
        public bool BetTrialCoin;
    }

    public class Bulletin
    {
        public long Id;

        /// <summary>
        /// Lobby.BULLETIN_EVENT or Lobby.BULLETIN_SYSTEM.
        /// </summary>
        public int Type;
        public string Title;
        public string Content;

        /// <summary>
        /// Milliseconds.
        /// </summary>
        public long Time;
    }

    /// <summary>
    /// A chat group (channel id 901 and up).
    /// </summary>
    public class Group
    {
        public int Id;
        public string Name;
        public string Password;
        public bool IsPublic;
        public Character Owner;
        public long CreateTime;
        public readonly List<Character> Members = new List<Character>();

        /// <summary>
        /// Who is invited, and by whom.
        /// </summary>
        public readonly Dictionary<Character, Character> Invites = new Dictionary<Character, Character>();
    }

    /// <summary>
    /// One VIP level's row of the game's level table (StreamingAssets/LevelInfoBin.json).
    /// </summary>
    public class VipLevel
    {
        public int level;
        public int playerlv;
        public int maxCreateGroupCount;
        public int maxGroupMemberCount;
        public int maxPrivateCreateGroupCount;
        public int maxPrivateGroupMemberCount;
    }

    public class World
    {
        /// <summary>
        /// The trial coins a new character starts with.
        /// </summary>
        public const decimal NEW_CHARACTER_TRIAL_COIN = 10000m;

        public const int MAX_CHARACTERS = 50;

        private const int SERVER_ID = 1;
        private const int KIND_ACCOUNT = 1;
        private const int KIND_CHARACTER = 2;

        public readonly Random Random = new Random();
        public readonly List<Account> Accounts = new List<Account>();
        public readonly List<Character> Characters = new List<Character>();

        /// <summary>
        /// The SMS codes sent, by country code and phone number.
        /// </summary>
        public readonly Dictionary<string, string> SmsCodes = new Dictionary<string, string>();

        public readonly List<Bulletin> Bulletins = new List<Bulletin>();

        /// <summary>
        /// The deposit screen's offers, the same for every player.
        /// </summary>
        public readonly List<SPurchaseItemInfo> Offers = Deposit.Catalogue();

        /// <summary>
        /// The suspended accounts that the announcement screen lists.
        /// </summary>
        public readonly List<TerminatedAccountData> TerminatedAccounts = new List<TerminatedAccountData>();

        /// <summary>
        /// When this server started (milliseconds).
        /// </summary>
        public readonly long StartTime = Now;

        /// <summary>
        /// The public chat channels (1 to PUBLIC_CHANNELS) and their last lines.
        /// </summary>
        public const int PUBLIC_CHANNELS = 5;
        public const int PUBLIC_CHANNEL_MAX_MEMBERS = 400;
        public const int FIRST_GROUP_ID = 901;
        public readonly Dictionary<int, List<ChatMessage>> ChannelHistory = new Dictionary<int, List<ChatMessage>>();
        public readonly Dictionary<int, Group> Groups = new Dictionary<int, Group>();
        public int NextGroupId = FIRST_GROUP_ID;

        /// <summary>
        /// The red envelopes of the groups still to be opened.
        /// </summary>
        public readonly List<Envelope> Envelopes = new List<Envelope>();

        /// <summary>
        /// The VIP levels, from the game's own level table.
        /// </summary>
        public readonly List<VipLevel> VipLevels;

        private int m_nextAccount = 1;
        private int m_nextCharacter = 1;

        public World()
        {
            string table = Path.Combine(UnityEngine.Application.streamingAssetsPath, "LevelInfoBin.json");
            VipLevels = JObject.Parse(File.ReadAllText(table))["vipLevelUpInfoList"].ToObject<List<VipLevel>>();

            Bulletin started = new Bulletin();
            started.Id = 1;
            started.Type = Lobby.BULLETIN_SYSTEM;
            started.Title = "Server started";
            started.Content = "The game server started at " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm") + " UTC.";
            started.Time = StartTime;
            Bulletins.Add(started);
        }

        public static long Now
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        }

        public Account FindAccount(string name)
        {
            return Accounts.Find(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public Account FindAccountByOpenId(string openId)
        {
            return Accounts.Find(a => a.OpenId == openId);
        }

        public Account FindAccountByLoginCode(string loginCode)
        {
            if (string.IsNullOrEmpty(loginCode))
                return null;
            return Accounts.Find(a => a.LoginCode == loginCode);
        }

        public Character FindCharacter(GUID guid)
        {
            if (guid == null)
                return null;
            return Characters.Find(c => c.Guid.firstId == guid.firstId && c.Guid.secId == guid.secId && c.Guid.lastId == guid.lastId);
        }

        public Character FindCharacterByName(string name)
        {
            return Characters.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The character whose name was typed so, its code aside.
        /// </summary>
        public Character FindCharacterByTypedName(string typed)
        {
            return Characters.Find(c => string.Equals(TypedName(c.Name), typed, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A name without its code ("Bob#1234" gives "Bob").
        /// </summary>
        public static string TypedName(string name)
        {
            return name.Substring(0, name.LastIndexOf('#'));
        }

        /// <summary>
        /// The code of a name, with its '#' ("Bob#1234" gives "#1234").
        /// </summary>
        public static string NameCode(string name)
        {
            return name.Substring(name.LastIndexOf('#'));
        }

        public Character FindCharacterByInviteCode(string code)
        {
            return Characters.Find(c => string.Equals(c.InviteCode, code, StringComparison.OrdinalIgnoreCase));
        }

        public Account AddAccount(string name, string password)
        {
            Account account = new Account();
            account.Name = name;
            account.Password = password;
            account.Id = NewGuid(KIND_ACCOUNT, m_nextAccount++);
            account.OpenId = Guid.NewGuid().ToString("N");
            Accounts.Add(account);
            return account;
        }

        public Character AddCharacter(Account account, string name, bool gender, string facePhoto)
        {
            Character character = new Character();
            character.Guid = NewGuid(KIND_CHARACTER, m_nextCharacter++);
            character.Account = account;
            character.Name = name + NewNameCode();
            character.Gender = gender;
            character.FacePhoto = facePhoto;
            character.SerialNum = account.NextSerialNum++;
            character.InviteCode = NewInviteCode();
            character.TrialCoin = NEW_CHARACTER_TRIAL_COIN;
            Items.GiveStartingCards(character);
            account.Characters.Add(character);
            Characters.Add(character);
            return character;
        }

        private static GUID NewGuid(int kind, int number)
        {
            GUID guid = new GUID();
            guid.SetValueByArray(new int[] { SERVER_ID, kind, number });
            return guid;
        }

        private string NewInviteCode()
        {
            const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            while (true)
            {
                char[] code = new char[8];
                for (int i = 0; i < code.Length; i++)
                    code[i] = letters[Random.Next(letters.Length)];
                string text = new string(code);
                if (FindCharacterByInviteCode(text) == null)
                    return text;
            }
        }

        private string NewNameCode()
        {
            while (true)
            {
                string code = "#" + Random.Next(10000).ToString("D4");
                if (!Characters.Exists(c => NameCode(c.Name) == code))
                    return code;
            }
        }

        /// <summary>
        /// The row of a VIP level (the highest row for a level past the table).
        /// </summary>
        public VipLevel Vip(int level)
        {
            VipLevel found = VipLevels[0];
            foreach (VipLevel row in VipLevels)
            {
                if (row.level <= level)
                    found = row;
            }
            return found;
        }

        public List<Character> OnlineCharacters()
        {
            return Characters.FindAll(c => c.IsOnline);
        }

        /// <summary>
        /// A new random code of the given number of digits.
        /// </summary>
        public string NewDigits(int count)
        {
            char[] digits = new char[count];
            for (int i = 0; i < count; i++)
                digits[i] = (char)('0' + Random.Next(10));
            return new string(digits);
        }
    }
}
