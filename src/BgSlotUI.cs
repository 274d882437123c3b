using System;

/// <summary>
/// Base of the slot game screens that a seat is taken for. The seat flow (DoSeatManager) opens the
/// screen with the seat check's answer and then leaves its callback with the screen; the screen
/// runs the callback once, with that answer, on its first frame shown after that.
/// </summary>
public abstract class BgSlotUI : GameUI
{
    private Action<object> m_doSeatCallBack;
    private object m_seatResult;

    protected BgSlotUI(Layer layer) : base(layer)
    {
    }

    public void SetDoSeatUICallBack(Action<object> callback)
    {
        m_doSeatCallBack = callback;
    }

    public override void showUI(params object[] args)
    {
        m_seatResult = args.Length > 0 ? args[0] : null;
        base.showUI(args);
    }

    public override void Update(float dt)
    {
        if (m_doSeatCallBack != null && !IsHide())
        {
            Action<object> callback = m_doSeatCallBack;
            m_doSeatCallBack = null;
            callback(m_seatResult);
        }
    }
}
