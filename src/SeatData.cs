/// <summary>
/// Holds a player's seat-related values per game: seat totals and seat-bar values for several
/// games, a lazily created UniformSeatData, and a list of SimpleKeepData. Most members are plain
/// get/set pairs over private fields. The LNSN, Zcjb, Xiang and Fruit total getters add a zero
/// check, and CurrentSeatData creates its object on the first read. Constructing an instance runs
/// SeatList.Reset, which invokes every action registered in the static resetDic. Creating a
/// SeatData therefore also resets whatever state those actions own.
/// </summary>
public class SeatData
{
    private UniformSeatData m_SeatData;
    public System.Collections.Generic.Dictionary<string, int> TotalDictionary = new System.Collections.Generic.Dictionary<string, int>();
    public System.Collections.Generic.Dictionary<string, float> SeatBarValueDictionary = new System.Collections.Generic.Dictionary<string, float>();

    private System.Collections.Generic.Dictionary<string, MGDHSeatData> m_dicMGDHFREESeatList;
    private System.Collections.Generic.Dictionary<string, MGDHSeatData> m_dicMGDHNORMALSeatList;
    private System.Collections.Generic.Dictionary<string, MGDHSeatData> m_dicMGDHRICHSeatList;

    private float m_dicMGDHFreeSeatBarValue;
    private float m_dicMGDHNormalSeatBarValue;
    private float m_dicMGDHRichSeatBarValue;

    private int m_MGDHFREEseattotal;
    private int m_MGDHNORMALseattotal;
    private int m_MGDHRICHseattotal;


    private System.Collections.Generic.Dictionary<string, SSGJSSeatInfo> m_dicSGJSSeatList;
    private float m_dicSGJSSeatBarValue;
    private int m_SGJSseattotal;

    private System.Collections.Generic.Dictionary<string, Slot3X3HalloweenSeatData> m_dicHalloweenSeatList;
    private float m_dicHalloweenSeatBarValue;
    private int m_Halloweenseattotal;

    private System.Collections.Generic.List<SimpleKeepData> m_KeepSeatdata;



    private float m_FruitSeatBarValue;
    private float m_XiangSeatBarValue;
    private float m_LNSNSeatBarValue;
    private float m_ZcjbSeatBarValue;

    private int m_Fruitseattotal;
    private int m_Xiangseattotal;
    private int m_LNSNseattotal;
    private int m_Zcjbseattotal;

    /// <summary>
    /// Reset runs on every construction, not once per program; with nothing registered it does
    /// nothing.
    /// </summary>
    public SeatData()
    {
        SeatList.Reset();
	}

    #region Public method
    public int LNSNseattotal
    {
        get
        {
            // Both branches return the field, so the getter yields the stored value either way;
            // the zero branch only rewrites 0.
            if (m_LNSNseattotal != 0)
            {
                return m_LNSNseattotal;
            }
            m_LNSNseattotal = 0;
            return m_LNSNseattotal;
        }
        set
        {
            m_LNSNseattotal = value;
        }
    }
    public int Zcjbseattotal
    {
        get
        {
            // A zero total logs on every read; the Xiang and Fruit getters log the same message
            // text.
            if (m_Zcjbseattotal != 0)
            {
                return m_Zcjbseattotal;
            }
            m_Zcjbseattotal = 0;
            Debuger.Log("NoFruitSeattotal;");
            return m_Zcjbseattotal;
        }
        set
        {
            m_Zcjbseattotal = value;
        }
    }

    public int Xiangseattotal
    {
        get
        {
            if (m_Xiangseattotal != 0)
            {
                return m_Xiangseattotal;
            }
            m_Xiangseattotal = 0;
            Debuger.Log("NoFruitSeattotal;");
            return m_Xiangseattotal;
        }
        set
        {
            m_Xiangseattotal = value;
        }
    }

    public int Fruitseattotal
    {
        get
        {
            if (m_Fruitseattotal != 0)
            {
                return m_Fruitseattotal;
            }
            m_Fruitseattotal = 0;
            Debuger.Log("NoFruitSeattotal;");
            return m_Fruitseattotal;
        }
        set
        {
            m_Fruitseattotal = value;
        }
    }

    /// <summary>
    /// Unlike the getters above, these return the field with no zero check or log.
    /// </summary>
    public int SGJSseattotal
    {
        get
        {
            return m_SGJSseattotal;
        }
        set
        {
            m_SGJSseattotal = value;
        }
    }
    public int Halloweenseattotal
    {
        get
        {
            return m_Halloweenseattotal;
        }
        set
        {
            m_Halloweenseattotal = value;
        }
    }
    public int MGDHFREEseattotal
    {
        get
        {
            return m_MGDHFREEseattotal;
        }
        set
        {
            m_MGDHFREEseattotal = value;
        }
    }

    public int MGDHNORMALseattotal
    {
        get
        {
            return m_MGDHNORMALseattotal;
        }
        set
        {
            m_MGDHNORMALseattotal = value;
        }
    }

    public int MGDHRICHseattotal
    {
        get
        {
            return m_MGDHRICHseattotal;
        }
        set
        {
            m_MGDHRICHseattotal = value;
        }
    }

    public UniformSeatData CurrentSeatData
    {
        get
        {
            // Builds and logs a fresh UniformSeatData whenever the field is null, so assigning
            // null makes the next read create a new one.
            if (m_SeatData != null)
            {
                return m_SeatData;
            }

            Debuger.Log("User seat data init.");
            m_SeatData = new UniformSeatData();
            return m_SeatData;
        }
        set
        {
            m_SeatData = value;
        }
    }

    public System.Collections.Generic.List<SimpleKeepData> KeepSeatList
    {
        // No default is assigned, so this is null until set.
        get { return m_KeepSeatdata; }
        set { m_KeepSeatdata = value; }
    }


    /// <summary>
    /// Plain stores with no range enforced on the bar values.
    /// </summary>
    public float MGDHFreeSeatBarValue
    {
        get { return m_dicMGDHFreeSeatBarValue; }
        set { m_dicMGDHFreeSeatBarValue = value; }
    }

    public float MGDHNormalSeatBarValue
    {
        get { return m_dicMGDHNormalSeatBarValue; }
        set { m_dicMGDHNormalSeatBarValue = value; }
    }

    public float MGDHRichSeatBarValue
    {
        get { return m_dicMGDHRichSeatBarValue; }
        set { m_dicMGDHRichSeatBarValue = value; }
    }

    public float HalloweenSeatBarValue
    {
        get { return m_dicHalloweenSeatBarValue; }
        set { m_dicHalloweenSeatBarValue = value; }
    }


    public float FruitSeatBarValue
    {
        get { return m_FruitSeatBarValue; }
        set { m_FruitSeatBarValue = value; }
    }
    public float XiangSeatBarValue
    {
        get { return m_XiangSeatBarValue; }
        set { m_XiangSeatBarValue = value; }
    }
    public float LNSNSeatBarValue
    {
        get { return m_LNSNSeatBarValue; }
        set { m_LNSNSeatBarValue = value; }
    }
    public float ZcjbSeatBarValue
    {
        get { return m_ZcjbSeatBarValue; }
        set { m_ZcjbSeatBarValue = value; }
    }
    #endregion

    #region SeatList
    public class SeatList
    {
        /// <summary>
        /// Keyed by Type, so each type holds at most one reset action; adding the same type twice
        /// with Add throws.
        /// </summary>
        public static System.Collections.Generic.Dictionary<System.Type, System.Action> resetDic = new System.Collections.Generic.Dictionary<System.Type, System.Action>();
        public static void Reset()
        {
            // Actions run in dictionary enumeration order. An exception in one stops the rest, and
            // an action that changes resetDic during the loop makes the enumeration throw.
            foreach (System.Action act in resetDic.Values)
            {
                act.Invoke();
            }
        }
    }
    #endregion
}
