/*
 * Declares accessor contracts for slot game messages and data, covering request and response
 * fields such as hall type, seat id, currency and error code, along with seat, history,
 * purchase-item and way results. Most contracts repeat the same getters and setters instead of
 * sharing a base, and ISDMGameNameDoSeatResponse is the only one that extends another interface.
 */
using System.Collections;
using System.Collections.Generic;


public interface ISlotBasicDMMessageRequest
{
	string getHalltype ();

	void setHalltype ( string halltype );

	string getGamename ();

	void setGamename ( string gamename );

	string getSeatid ();

	void setSeatid ( string seatid );

	/// <summary>
	/// Differs from setSeatid only in letter case, and implementers must provide both.
	/// </summary>
	void setSeatId ( string seatId );

}

public interface ISlotBasicGameMessageRequest
{
	void setSeatId ( string seatId );

	void setHalltype ( string hallType );

	void setCurrencyid ( int currencyid );
}


public interface IResultMessageBase
{
	void setErrorCode ( int errorCode );
	int getErrorCode ();
}

public interface ISlotGameLeaveResponse
{
	string getHalltype ();

	void setHalltype ( string halltype );

	int getErrorCode ();

	void setErrorCode ( int errorCode );
}

public interface IHistoryDataResponse
{
	List<int> getUnopen ();

	/// <summary>
	/// The history list is untyped, so callers must cast each element to the type the
	/// implementation stores.
	/// </summary>
	IList getHistory ();

	void setUnopen ( List<int> obj );

	void setHistory ( IList obj );

	void setHistoryReverse ();
}

public interface IHalloweenLight
{
	List<Slot3X3HalloweenLightStat> getLight ();

	void setLight ( List<Slot3X3HalloweenLightStat> light );

}

public interface ISlotHistory 
{	
	int getBounscount ();

	int getSpin	();

	long	getTotalbet	();

	long	getPayout	();

	string	getDate	();	

}

/// <summary>
/// Implementers also supply the members inherited from IErrorCode, alongside these seat and machine
/// fields.
/// </summary>
public interface ISDMGameNameDoSeatResponse : IErrorCode
{
	string getTargeModuleID ();

	string getSeatID ();

	int getMachineid ();

}

public interface ITotalSeat
{

	int getTotalseat ();

}

public interface IQuickEnterSeat
{
	bool isQuickEnterSeat ();

	void setQuickEnterSeat ( bool quickEnterSeat );

}

public interface IIsKeep
{
	bool Iskeep ();

    void setIskeep ( bool iskeep );
}

public interface ISeatInfoHistory
{
	List<int> getUnopenlist ();

	int GetUnbonusCount ();

	List<int> GetHistorysCount ();

	int getMachineid ();

    /// <summary>
    /// The source is taken as the interface type, so an implementation reads it through these
    /// accessors unless it casts.
    /// </summary>
    void Copy(ISeatInfoHistory history);
}


public interface ISeatInfo
{
	bool IsGender ();

	string getNickname ();

	bool IsPartner ();

	string	getHall	();

	string getSeatid ();

	string getGuid ();

	int getStat ();

	int getMachineid ();

	bool IsVerify ();

	int getGainRateID ();
    /// <summary>
    /// Like the history Copy, the source arrives as ISeatInfo and is read through its getters.
    /// </summary>
    void Copy(ISeatInfo seatInfo);

}

public interface IPurchaseItemInfo 
{
	string getId ();

	int getType ();

	string getIconId ();

	double	getFromValue ();

	int getFromValueNum();

	string getFromText ();

	int getToValueNum ();

	string getToText ();

	string getEventDesc ();

	bool isRecommand ();

	string getStoreProductId ();
	
	/// <summary>
	/// Child entries come back as an untyped IList, so callers cast them before use.
	/// </summary>
	IList getChilds ();
}

public interface ISPurchaseDataListResult
{
	IPurchaseItemInfo[] getPurchaseDataList ();
}

public interface ISpinResponseHistory
{

	IList getHistory ();

	List<int> getUnopen ();
}

public interface IWay
{
	int getCount ();

	int getScore ();

	List<int> getScreenidx ();

}
