// The stand-in for the game's server: the Halloween slot's seats and records. The client sends no
// spin of this game, so its machines are sat at (the seat check answers with the seat,
// SSlot3X3HalloweenSeatVerifyResponse), left (C_HALLOWEEN_GAME_LEAVESEAT) and their records read
// (C_HALLOWEEN_HISTORY_RECORD_REQUEST: the machine's days and its spins between bonus games). The
// seat list gives each seat the LIGHTS lights of its board (SDMHalloweenHallMachineListResponse):
// light n is lit once the machine has played n * LIGHT_SPINS spins since its last bonus.
using System.Collections.Generic;

namespace GameServer
{
    public static class Halloween
    {
        public const string GAME = "HALLOWEEN";
        public const int LIGHTS = 3;
        public const int LIGHT_SPINS = 50;

        public static void Register(Server server)
        {
            Seats.AddGame(GAME, (connection, machine) => new SSlot3X3HalloweenSeatVerifyResponse());
            server.On(MessageTypeID.C_HALLOWEEN_GAME_LEAVESEAT, (connection, message) => Seats.Leave(connection, message, MessageTypeID.S_HALLOWEEN_GAME_LEAVESEAT, new SlotGameLeaveResponse()));
            server.On(MessageTypeID.C_HALLOWEEN_HISTORY_RECORD_REQUEST, (connection, message) => Seats.SendRecord(connection, GAME, MessageTypeID.S_HALLOWEEN_HISTORY_RECORD_RESPONSE));
        }

        /// <summary>
        /// The seat list's answer of the shared seats as Halloween's: each seat with its lights.
        /// </summary>
        public static SDMHalloweenHallMachineListResponse SeatList(SDMFruitHallMachineListResponse list)
        {
            SDMHalloweenHallMachineListResponse response = new SDMHalloweenHallMachineListResponse();
            response.errorCode = list.getErrorCode();
            response.totalseat = list.getTotalseat();
            response.setGainRateDatas(list.getGainRateDatas());
            response.seatData = list.getSeatData().ConvertAll(info =>
            {
                Slot3X3HalloweenSeatData seat = new Slot3X3HalloweenSeatData();
                seat.Copy((ISeatInfo)info);
                seat.Copy((ISeatInfoHistory)info);
                seat.gainRateID = info.gainRateID;
                seat.hall = Seats.HALL;
                List<Slot3X3HalloweenLightStat> lights = new List<Slot3X3HalloweenLightStat>();
                for (int n = 1; n <= LIGHTS; n++)
                    lights.Add(new Slot3X3HalloweenLightStat { lightType = n, stat = seat.GetUnbonusCount() >= n * LIGHT_SPINS });
                seat.setLight(lights);
                return seat;
            });
            return response;
        }
    }
}
