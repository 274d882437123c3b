using System;
using UnityEngine;
using Cell;
using Framework;
using Framework.Net;
using Service.Base;
using Service.Request;
using Service.Response;
using Engine;
using Engine.UI;
using Unity.Data;
using Engine.Scene;

public  class CoinConversion  {
	
	/// <summary>
	/// decimal.Parse uses the invariant culture and throws on null or malformed text. Callers pass
	/// server strings directly.
	/// </summary>
	public static decimal  Parse(String coin){
		return decimal.Parse (coin, System.Globalization.CultureInfo.InvariantCulture);
	}


	public static string NumbToStr(decimal numb){
		return ToString(numb,"0.00");
	}
	public static string NumbToStr(double numb){
		return ToString(numb,"0.00");
	}

    public static string NumbToNoPointStr(decimal numb) {
        return numb.ToString("0");
    }

    /// <summary>
    /// A null provider means the current culture decides the decimal separator.
    /// </summary>
    public  static string ToString<T>(T i, string format = "0.00") where T: struct, IFormattable
    {
		return i.ToString(format, null);
	}
}
