// The stand-in for the game's server: the debug console's commands (C_ZONE_DEBUG_COMMAND_REQUEST,
// a line of text; DebugCommandUI shows each answer, S_ZONE_DEBUG_COMMAND_RESPONSE, a line of
// text). The client names two test commands of the server (DailyRevExpChangeWayType's
// ADD_TEST_COMMAND and SUB_TEST_COMMAND): "addmoney N" adds N to the coins that the character
// plays with and "submoney N" takes N from them, and its client is told the new coins. Any other
// line is answered with the commands there are.
using System;
using System.Globalization;

namespace GameServer
{
    public static class DebugCommands
    {
        private const string ADD_MONEY = "addmoney";
        private const string SUB_MONEY = "submoney";

        public static void Register(Server server)
        {
            server.On(MessageTypeID.C_ZONE_DEBUG_COMMAND_REQUEST, Command);
        }

        private static void Command(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            string line = Convert.ToString(message) ?? string.Empty;
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0].ToLowerInvariant() : string.Empty;
            decimal amount;
            string answer;
            if (command != ADD_MONEY && command != SUB_MONEY)
                answer = "unknown command \"" + line + "\"; the commands: " + ADD_MONEY + " N, " + SUB_MONEY + " N";
            else if (words.Length != 2 || !decimal.TryParse(words[1], NumberStyles.Number, CultureInfo.InvariantCulture, out amount) || amount <= 0)
                answer = command + " takes an amount above 0: " + command + " N";
            else if (command == SUB_MONEY && Seats.Coins(me) < amount)
                answer = SUB_MONEY + " " + words[1] + ": the coins are only " + Accounts.Coins(Seats.Coins(me));
            else
            {
                Seats.AddCoins(me, command == ADD_MONEY ? amount : -amount);
                answer = line.Trim() + ": the coins are now " + Accounts.Coins(Seats.Coins(me));
                Seats.TellCoins(connection, me);
            }
            connection.Send(MessageTypeID.S_ZONE_DEBUG_COMMAND_RESPONSE, answer);
        }
    }
}
