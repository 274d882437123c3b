// The stand-in for the game's server: the Fruit slot. Its rule: the tray is 15 cells, three rows of
// five (cells 0-4, 5-9, 10-14), each drawn with System.Random from symbols 1 to SYMBOLS (1 the
// cherry, 2 the bell). A spin costs its bet count (1 to BET_MAX) times ONE_BET_MONEY. Each row is a
// line (1 to 3) that wins with the same symbol on its first 3, 4 or 5 cells: the symbol times
// (count - 2) times the bet. Each cherry on the tray puts the spin's bet count on the machine's
// cherry line, each bell on its bell line; a line that holds LINE_MARKS bet counts pays their sum
// times ONE_BET_MONEY / LINE_MARKS and starts empty. The machine's jackpot grows by 1% of each bet,
// and a full tray (15 of one symbol) wins it and starts its count of spins anew. The seat check
// (SFruitDoSeatVerifyResponse) gives the machine's tray, lines, jackpot and spins since the last
// full tray; a spin (C_FRUIT_SPIN) its score data, its day and that count; the record
// (C_FRUIT_HISTORY_DATA) the machine's days and counts.
using System.Collections.Generic;
using AMF;

namespace GameServer
{
    public static class Fruit
    {
        public const string GAME = "FRUIT";
        public const int CELLS = 15;
        public const int SYMBOLS = 6;
        public const int ONE_BET_MONEY = 100;
        public const int BET_MAX = 20;
        public const int LINE_MARKS = 10;

        private const int CHERRY = 1;
        private const int BELL = 2;

        /// <summary>
        /// The machine's state beside its tray: its bell and cherry lines and its jackpot.
        /// </summary>
        private class Tray
        {
            public readonly List<string> Bells = new List<string>();
            public readonly List<string> Cherries = new List<string>();
            public int Jackpot;
        }

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, SeatVerify);
            server.On(MessageTypeID.C_FRUIT_LEAVE, (connection, message) => Seats.Leave(connection, message, MessageTypeID.S_FRUIT_LEAVE, new SFruitLeaveResponse()));
            server.On(MessageTypeID.C_FRUIT_SPIN, Spin);
            server.On(MessageTypeID.C_FRUIT_HISTORY_DATA, (connection, message) => Seats.SendRecord(connection, GAME, MessageTypeID.S_FRUIT_HISTORY_DATA));
        }

        private static List<int> Draw(System.Random random)
        {
            List<int> screen = new List<int>();
            for (int cell = 0; cell < CELLS; cell++)
                screen.Add(random.Next(1, SYMBOLS + 1));
            return screen;
        }

        private static Tray TrayOf(Connection connection, Machine machine)
        {
            if (machine.Symbols == null)
                machine.Symbols = Draw(connection.World.Random);
            if (machine.State == null)
                machine.State = new Tray();
            return (Tray)machine.State;
        }

        private static ISlotGameDoSeatVerifyResponse SeatVerify(Connection connection, Machine machine)
        {
            SFruitDoSeatVerifyResponse response = new SFruitDoSeatVerifyResponse();
            if (machine == null)
                return response;
            Tray tray = TrayOf(connection, machine);
            response.setSymbol(new List<int>(machine.Symbols));
            response.setUnfull(machine.UnfullCount);
            response.setBellline(new List<string>(tray.Bells));
            response.setCherryline(new List<string>(tray.Cherries));
            response.setMachineJp(tray.Jackpot);
            response.setGainRateID(machine.GainRateID);
            return response;
        }

        /// <summary>
        /// Puts the bet count on the line for each of the symbol's cells; the pay of the line when
        /// that fills it (and it starts empty), else 0.
        /// </summary>
        private static int Mark(List<string> line, List<int> screen, int symbol, int betCount)
        {
            int pay = 0;
            foreach (int cell in screen)
            {
                if (cell != symbol)
                    continue;
                line.Add(betCount.ToString());
                if (line.Count < LINE_MARKS)
                    continue;
                line.ForEach(mark => pay += int.Parse(mark) * ONE_BET_MONEY / LINE_MARKS);
                line.Clear();
            }
            return pay;
        }

        private static void Spin(Connection connection, object message)
        {
            Character me = connection.Character;
            if (me == null)
                return;
            CFruitSpinRequest request = (CFruitSpinRequest)message;
            // The reply's day and count have no setters in the client's class: it goes by its members.
            AMFObject response = new AMFObject(typeof(SFruitSpinResponse).FullName);
            int betCount = request.getBetcount();
            int bet = betCount * ONE_BET_MONEY;
            Machine machine;
            int error = Seats.StartSpin(connection, me, GAME, betCount, BET_MAX, bet, true, out machine);
            response["errorCode"] = error;
            if (error != Errors.SUCCESS)
            {
                connection.Send(MessageTypeID.S_FRUIT_SPIN, response);
                return;
            }

            Tray tray = TrayOf(connection, machine);
            tray.Jackpot += bet / 100;
            List<int> screen = Draw(connection.World.Random);
            FruitSpinScoreData result = new FruitSpinScoreData();
            result.setSymbol(screen);
            result.setLine(new List<FruitLineInfo>());
            int win = 0;
            for (int line = 0; line < CELLS / 5; line++)
            {
                int symbol = screen[line * 5];
                int count = 1;
                while (count < 5 && screen[line * 5 + count] == symbol)
                    count++;
                if (count < 3)
                    continue;
                FruitLineInfo won = new FruitLineInfo { symbol = symbol, line = line + 1, socre = symbol * (count - 2) * bet };
                result.getLine().Add(won);
                win += won.socre;
            }
            result.setBell(Mark(tray.Bells, screen, BELL, betCount));
            result.setCherry(Mark(tray.Cherries, screen, CHERRY, betCount));
            win += result.getBell() + result.getCherry();
            bool full = screen.TrueForAll(symbol => symbol == screen[0]);
            if (full)
            {
                FruiltFullInfo jackpot = new FruiltFullInfo { socre = tray.Jackpot };
                jackpot.symbol.Add(screen[0]);
                result.setFull(jackpot);
                win += tray.Jackpot;
                tray.Jackpot = 0;
            }
            result.setBelllist(new List<string>(tray.Bells));
            result.setCherrylist(new List<string>(tray.Cherries));
            result.setMinjpmoney(tray.Jackpot);
            result.setScore(win.ToString());
            machine.Symbols = screen;
            machine.Record(bet, win, full);
            result.setUnfullCount(machine.UnfullCount);
            response["result"] = result;
            response["history"] = Seats.SimpleDay(machine.Days[0]);
            response["unOpenAllSymbollist"] = machine.UnfullCount;
            connection.Send(MessageTypeID.S_FRUIT_SPIN, response);
            Seats.PayWin(connection, me, machine, bet, win);
            Seats.TellHistory(connection, machine);
        }
    }
}
