/*
 * Response holding an error code and a FruitHistoryRecorder with the history entries and the
 * unopened symbols. The setters create the recorder on first use. The reverse methods swap in
 * reversed copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
public class SFruitHistoryDataResponse:IHistoryDataResponse,IErrorCode{
    private int errorCode;
    private FruitHistoryRecorder data;
    public SFruitHistoryDataResponse(){

    }


    public FruitHistoryRecorder getData()
    {
        return data;
    }

    public void setData(FruitHistoryRecorder data)
    {
        this.data = data;
    }

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    /// <summary>
    /// These getters read through data, so data must be set first, via setData or a list setter.
    /// </summary>
    public List<int> getUnopen(){
        return data.unOpenAllSymbollist;
    }

    public IList getHistory(){
        return data.historylist;
    }

    public void setUnopen(List<int> obj){
        if(data==null){
            data = new FruitHistoryRecorder();
        }
        data.unOpenAllSymbollist = obj;
    }

    public void setHistory(IList obj){
        if (data == null)
        {
            data = new FruitHistoryRecorder();
        }
        // The cast requires a List<SimpleHistoryData>; any other IList throws
        // InvalidCastException.
        data.historylist = (List<SimpleHistoryData>)obj;
        
    }

    /// <summary>
    /// 历史记录数据反转显示(并非获奖数据反转)
    /// </summary>
    public void setHistoryReverse()
    {
        // Reversing a copy leaves any list handed out earlier in its original order.
        List<SimpleHistoryData> listTms = new List<SimpleHistoryData>(data.historylist);
        listTms.Reverse();
        data.historylist = listTms;
    }

    /// <summary>
    /// 历史记录数据反转显示(并非获奖数据反转)
    /// </summary>
    public void setunOpenReverse()
    {
        List<int> listTms = new List<int>(data.unOpenAllSymbollist);
        listTms.Reverse();
        data.unOpenAllSymbollist = listTms;
    }

}
