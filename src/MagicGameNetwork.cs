/*
 * Turns a slot spin into a Response in one of two ways: it sends a spin request to the server, or,
 * while isOffLine is set, it builds a fake server reply locally from 18 comma-separated symbols
 * typed into inputField plus fixed line and bonus data. Response turns the reply's 18 symbol
 * values into a 5-column by 7-row grid and fills the cells the reply does not cover with random
 * symbols. It then copies each column into a queue, and trims and sorts the line results.
 * MagicWild switches the images of a wild overlay on and off by index.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DR;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using VoidDelegate = DR.VoidDelegate;

[System.Serializable]
public class MagicGameNetwork
{
    /// <summary>
    /// While true, SendSpin never contacts the server and answers from the locally built reply
    /// below.
    /// </summary>
    public bool isOffLine = true;
    /// <summary>
    /// The 18 symbol values used offline; a parse that throws leaves the previous list in place, so
    /// it can survive from an earlier spin.
    /// </summary>
    public List<int> offLineScene = new List<int>();
    /// <summary>
    /// Each flag adds the matching canned bonus block to the offline reply, and the bonus container
    /// itself is only created when at least one flag is set.
    /// </summary>
    public bool bonusA = false;
    public bool bonusB = false;
    public bool bonusC = false;
    public bool bonusD = false;
    /// <summary>
    /// Offline symbol source, read on every offline spin as comma-separated integers.
    /// </summary>
    public InputField inputField;

    /// <summary>
    /// Either fakes or requests one spin; onResponse runs only for replies that Response accepts,
    /// and nothing is called when the reply is rejected.
    /// </summary>
    public void SendSpin(System.Action<Response> onResponse, int bet, MAGICOption option, string seatID = null, string gameType = null)
    {
        if (isOffLine)
        {
            SMAGICSpinResponse so = new SMAGICSpinResponse();
            // Any failure here is swallowed, such as a non-numeric entry or a missing inputField;
            // for example "1,2,x" keeps whatever offLineScene already held.
            try
            {
                string[] textSceneNumberA = inputField.text.Split(',');
                offLineScene = textSceneNumberA.Select(int.Parse).ToList<int>();
            }
            catch { }
            // Any count other than exactly 18, e.g. a 17-value input, is replaced by the built-in
            // default scene.
            if(offLineScene.Count != 18)
            {
                offLineScene = new List<int> { 11, 1, 1, 1, 11, 11, 2, 11, 2, 11, 3, 3, 11, 3, 3, 4, 4, 4 };
            }
            // Fixed winning lines; Response later keeps only the first count entries of each
            // screenidx list.
            MAGICLineResult line = new MAGICLineResult()
            {
                lines = new List<MAGICBingoLine>
                {
                    new MAGICBingoLine()
                    {
                        screenidx = new List<int>{ 1, 3},
                        count = 2
                    },
                    new MAGICBingoLine()
                    {
                        screenidx = new List<int>{ 6, 8},
                        count = 2
                    },
                    new MAGICBingoLine()
                    {
                        screenidx = new List<int>{ 10, 11, 12, 13, 14},
                        count = 5
                    },
                    new MAGICBingoLine()
                    {
                        screenidx = new List<int>{ 15,16, 17},
                        count = 3
                    }
                },
                totalscore = 1000

            };
            so.setScreensymbol(offLineScene);
            so.setLine(line);
            // Every bonus block below reaches its data through getBouns(), so it depends on this
            // container having been created first.
            if (bonusA || bonusB || bonusC || bonusD)
            {
                so.setBouns(new MAGICBounsResult()
                {
                    bonusA = bonusA ? new MAGICBonusAData() : null,
                    bonusB = bonusB ? new MAGICBonusBData() : null,
                    bonusC = bonusC ? new MAGICBonusCData() : null,
                    bonusD = bonusD ? new MAGICBonusDData() : null,
                });
            }
            if (bonusA)
            {
                // Bonus A carries its own screen, which Response turns into screenBonusA, and it
                // reuses the same line object, so LineProcess processes that object twice; a
                // second trim and sort leaves it unchanged.
                so.getBouns().bonusA.setScreen(new List<int> { 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 4, 4, 4 });
                so.getBouns().bonusA.setWild(new List<int> { 1, 3, 5, 7, 9 });
                so.getBouns().bonusA.setBonusWildIdxList(new List<int> { 11, 13 });
                so.getBouns().bonusA.setLineResult(line);
            }
            if (bonusB)
            {
                so.getBouns().bonusB.setSelectMoney(10);
                so.getBouns().bonusB.setOtherMoneys(new List<int> { 100, 1000, 10000, 100000 });
            }
            if (bonusC)
            {
                // Five pick results, each with a selected amount of 10 and other amounts 1 to 5,
                // then one multiplier final pick of 2 and four plain alternatives.
                so.getBouns().bonusC.setResultList(new List<MAGICBonusCResult>());
                so.getBouns().bonusC.getResultList().Add(new MAGICBonusCResult());
                so.getBouns().bonusC.getResultList().Add(new MAGICBonusCResult());
                so.getBouns().bonusC.getResultList().Add(new MAGICBonusCResult());
                so.getBouns().bonusC.getResultList().Add(new MAGICBonusCResult());
                so.getBouns().bonusC.getResultList().Add(new MAGICBonusCResult());
                so.getBouns().bonusC.getResultList()[0].setSelectMoney(10);
                so.getBouns().bonusC.getResultList()[1].setSelectMoney(10);
                so.getBouns().bonusC.getResultList()[2].setSelectMoney(10);
                so.getBouns().bonusC.getResultList()[3].setSelectMoney(10);
                so.getBouns().bonusC.getResultList()[4].setSelectMoney(10);
                so.getBouns().bonusC.getResultList()[0].setOtherMoneys(new List<int> { 1, 2, 3, 4, 5 });
                so.getBouns().bonusC.getResultList()[1].setOtherMoneys(new List<int> { 1, 2, 3, 4, 5 });
                so.getBouns().bonusC.getResultList()[2].setOtherMoneys(new List<int> { 1, 2, 3, 4, 5 });
                so.getBouns().bonusC.getResultList()[3].setOtherMoneys(new List<int> { 1, 2, 3, 4, 5 });
                so.getBouns().bonusC.getResultList()[4].setOtherMoneys(new List<int> { 1, 2, 3, 4, 5 });

                so.getBouns().bonusC.setFinalSelect(new MAGICBonusCFinalResult());
                so.getBouns().bonusC.getFinalSelect().setMultiple(true);
                so.getBouns().bonusC.getFinalSelect().setValue(2);
                so.getBouns().bonusC.setFinalOtherList(new List<MAGICBonusCFinalResult>());
                so.getBouns().bonusC.getFinalOtherList().Add(new MAGICBonusCFinalResult());
                so.getBouns().bonusC.getFinalOtherList().Add(new MAGICBonusCFinalResult());
                so.getBouns().bonusC.getFinalOtherList().Add(new MAGICBonusCFinalResult());
                so.getBouns().bonusC.getFinalOtherList().Add(new MAGICBonusCFinalResult());

                so.getBouns().bonusC.getFinalOtherList()[0].setMultiple(false);
                so.getBouns().bonusC.getFinalOtherList()[1].setMultiple(false);
                so.getBouns().bonusC.getFinalOtherList()[2].setMultiple(false);
                so.getBouns().bonusC.getFinalOtherList()[3].setMultiple(false);

                so.getBouns().bonusC.getFinalOtherList()[0].setValue(10000);
                so.getBouns().bonusC.getFinalOtherList()[1].setValue(20000);
                so.getBouns().bonusC.getFinalOtherList()[2].setValue(30000);
                so.getBouns().bonusC.getFinalOtherList()[3].setValue(40000);

                so.getBouns().bonusC.setTotalScore(100);

            }
            if (bonusD)
            {
                so.getBouns().bonusD.setMultipleList(new List<int> { 1, 2, 3, 4, 5, 6 });

                so.getBouns().bonusD.setResultList(new List<int> { -1, 0, -1, 0, -1, 0, -1, 0, -1, 123 });
                so.getBouns().bonusD.setTotalScore(1000);
            }

            // Response checks this error code through MessageErrorCodeManager; if the code is not
            // accepted there, the offline spin ends without any callback.
            so.setScore("123456");
            so.setErrorCode(1);
            Response response = new Response(so);

            if (!response.isError)
            {
                onResponse(response);
            }
            // Returning here keeps the offline path from also sending a network request.
            return;
        }
        // Online path: build the request, send it, and deliver the reply through MagicUI.
        CMAGICSpinRequest request = new CMAGICSpinRequest();
        request.setBetcount(bet);
        // A null seat id or hall type falls back to the current user's seat and game type; ?? does
        // not replace an empty string.
        request.setSeatid(seatID?? User.instance.seatData.CurrentSeatData.getSeatId());
        request.setHalltype(gameType ?? User.instance.GameType);
        request.setOption(option);
        // The item serial is only attached while a game card is in use.
        if (ItemBoxController.Instance.IsUseGameCard)
        {
            request.setItemSn(ItemBoxController.Instance.GetGameCardSn);
        }
        // The reply handler calls MagicUI.onResponse rather than the parameter, so whatever that
        // field holds when the reply arrives is what runs.
        UIManager.instance.GetUI<MagicUI>().onResponse = onResponse;

        MessageHandler.instance.send(MessageTypeID.C_MAGIC_SLOT_SPIN, MessageTypeID.S_MAGIC_SLOT_SPIN, request,
            delegate (object response)
            {
                // A null reply passes this cast and becomes an error in Response; a reply of
                // another type makes the cast throw.
                SMAGICSpinResponse SpinResponse = (SMAGICSpinResponse)response;
                Response response2 = new Response(SpinResponse);
                if (!response2.isError)
                {
                    // The record is stored before the UI callback, so the callback already sees
                    // this spin in mOneRecordData; rejected replies skip both steps.
                    MagicRecord.SetOneData(SpinResponse, ref UIManager.instance.GetUI<MagicUI>().mMagicGameManager.mOneRecordData);
                    UIManager.instance.GetUI<MagicUI>().onResponse(response2);
                }
            }, null, false, ModuleIDType.DYNAMIC, string.Empty, TimeoutState.TIMEOUT_RETURN_LOBBY);

        // Runs right after the send is issued, without waiting for the reply.
        if (ItemBoxController.Instance.IsUseGameCard)
        {
            ItemBoxController.Instance.CloseCancelGameCardBtn(true);
        }
    }
}
#region Response
/// <summary>
/// A spin reply converted for display; when the reply is missing or its error code is rejected,
/// only isError is set and every other field stays null.
/// </summary>
public class Response
{
    /// <summary>
    /// Indices into each order entry: element 0 selects the column and element 1 the row.
    /// </summary>
    private int horizontal = 0, vertical = 1;
    public SMAGICSpinResponse spinResponse;
    public int[][] screen, screenBonusA;
    public Queue<int>[] screenResult, screenResultBonusA;
    public int unfullCount;
    public MAGICLineResult lineResult, bonusAlineResult;
    public bool isError;
    /// <summary>
    /// Maps each of the 18 reply positions to a [column, row] cell. Positions 0-4 fill row 6 across
    /// columns 0-4, positions 5-9 fill row 5, positions 10-14 fill row 4, and positions 15-17 fill
    /// row 3 of columns 0, 2 and 4 only. For example, position 16 lands in column 2, row 3.
    /// </summary>
    public static int[][] order = new int[][]
    {
        new int[] { 0,6 },
        new int[] { 1,6 },
        new int[] { 2,6 },
        new int[] { 3,6 },
        new int[] { 4,6 },

        new int[] { 0,5 },
        new int[] { 1,5 },
        new int[] { 2,5 },
        new int[] { 3,5 },
        new int[] { 4,5 },

        new int[] { 0,4 },
        new int[] { 1,4 },
        new int[] { 2,4 },
        new int[] { 3,4 },
        new int[] { 4,4 },

        new int[] { 0,3 },
        new int[] { 2,3 },
        new int[] { 4,3 }
    };
    public Response(object responseObject)
    {
        // as yields null for any other type, and that is handled the same way as a rejected error
        // code.
        SMAGICSpinResponse spinResponse = responseObject as SMAGICSpinResponse;
        if (spinResponse == null || !MessageErrorCodeManager.instance.CheckReturnSucess(spinResponse.getErrorCode().ToString()))
        {
            isError = true;
            return;
        }
        this.spinResponse = spinResponse;
        unfullCount = spinResponse.getUnfullCount();
        
        // The main grid and its queues are built for every accepted reply; the bonus A grid is
        // only built when bonus A carries its own screen.
        screen = ScreenProcess(spinResponse.getScreensymbol());
        screenResult = ScreenResultProcess(screen);
        if (spinResponse.getBouns() != null && spinResponse.getBouns().bonusA != null && spinResponse.getBouns().bonusA.getScreen()!=null)
        {
            screenBonusA = ScreenProcess(spinResponse.getBouns().bonusA.getScreen());
            screenResultBonusA = ScreenResultProcess(screenBonusA);
        }
        if (spinResponse.getLine() != null)
        {
            lineResult = LineProcess(spinResponse.getLine());
        }
        if (spinResponse.getBouns() != null && spinResponse.getBouns().bonusA != null && spinResponse.getBouns().bonusA.getLineResult()!=null)
        {
            bonusAlineResult = LineProcess(spinResponse.getBouns().bonusA.getLineResult());
        }
    }
    /// <summary>
    /// Needs at least 18 entries in screens. It starts from a 5x7 grid of random symbols 0-9,
    /// because the int overload of Random.Range excludes its upper bound. It then overwrites the 18
    /// mapped cells and copies some values into rows 2 and 3.
    /// </summary>
    public int[][] ScreenProcess(List<int> screens)
    {
        System.Func<int> RandomIcon = () => Random.Range(0, 10);
        int[][] screen = new int[5][];
        for (int i = 0; i < screen.Length; i++)
        {
            screen[i] = new int[] { RandomIcon(), RandomIcon(), RandomIcon(), RandomIcon(), RandomIcon(), RandomIcon(), RandomIcon() };
        }
        for (int i = 0; i < 18; i++)
        {
            // Reply values shift down by one, except 13, which becomes 11; e.g. 1 becomes 0 and 11
            // becomes 10.
            screen[order[i][horizontal]][order[i][vertical]] = (screens[i] == 13) ? 11 : screens[i] - 1;
        }
        // In columns 0, 2 and 4, a 10 at row 3 with no 10 at row 4 also writes 10 into row 2.
        for (int i = 0; i < screen.Length; i += 2)
        {
            if (screen[i][3] == 10 && screen[i][4] != 10)
            {
                screen[i][2] = 10;
            }
        }
        // In columns 1 and 3, an 11 at row 4 alone copies 11 into row 2, and an 11 at rows 4 and 5
        // but not row 6 copies it into row 3; otherwise those rows keep their random symbols.
        for (int i = 1; i < screen.Length; i += 2)
        {
            if (screen[i][4] == 11 && screen[i][5] != 11)
            {
                screen[i][2] = 11;
            }
            if (screen[i][4] == 11 && screen[i][5] == 11 && screen[i][6] != 11)
            {
                screen[i][3] = 11;
            }
        }
        return screen;
    }
    public Queue<int>[] ScreenResultProcess(int[][] screen)
    {
        // Each queue holds one column with row 0 at the front, so dequeuing walks rows 0 through
        // 6.
        Queue<int>[] screenResult = new Queue<int>[screen.Length];
        for (int i = 0; i < screenResult.Length; i++)
        {
            screenResult[i] = new Queue<int>(screen[i]);
        }
        return screenResult;
    }
    /// <summary>
    /// Returns null when there are no lines; otherwise it changes the given object in place and
    /// returns that same object.
    /// </summary>
    public MAGICLineResult LineProcess(MAGICLineResult lineResult)
    {
        if (lineResult == null) return null;
        if (lineResult.lines == null) return null;
        if (lineResult.lines.Count == 0) return null ;
        foreach (MAGICBingoLine line in lineResult.lines)
        {
            // Keeps only the first count indices; e.g. screenidx {10,11,12,13,14,15} with count 5
            // drops 15.
            while (line.screenidx.Count > line.count)
            {
                line.screenidx.RemoveAt(line.screenidx.Count - 1);
            }
        }
        // OrderBy is stable, so lines with equal lineid keep their reply order.
        lineResult.lines = lineResult.lines.OrderBy(x => x.lineid).ToList<MAGICBingoLine>();
        return lineResult;
    }
}
#endregion
/// <summary>
/// Wild overlay whose images are addressed by their position in wilds.
/// </summary>
[System.Serializable]
public class MagicWild
{
    public Transform transform;
    public Image[] wilds;
    public void SetWilds(int[] wildsIndex)
    {
        // Turns on only the listed indices and turns the rest off, then shows the whole overlay;
        // indices outside wilds are ignored.
        for (int i = 0; i < wilds.Length; i++)
        {
            wilds[i].gameObject.SetActive(System.Array.IndexOf(wildsIndex, i) >= 0);
        }
        transform.gameObject.SetActive(true);
    }
    public void AddWilds(int[] wildsIndwx)
    {
        // Switches more images on without clearing earlier ones or showing the container; every
        // index must be inside wilds.
        for (int i = 0; i < wildsIndwx.Length; i++)
        {
            wilds[wildsIndwx[i]].gameObject.SetActive(true);
        }
    }
    public void Close()
    {
        transform.gameObject.SetActive(false);
    }
}
