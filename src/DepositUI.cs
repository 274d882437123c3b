/// <summary>
/// The deposit screen. Its work is done by the DepositUIComponent on its object: enabled with the
/// screen, it loads the VIP data and the offers and lists them on the deposit and exchange pages,
/// and it closes the screen on Esc.
/// </summary>
public class DepositUI : UIBase
{
    private DepositUIComponent m_Deposit;

    public DepositUI() : base(Layer.Third)
    {
    }

    public override void init()
    {
        m_Deposit = UIGameObject.GetComponent<DepositUIComponent>();
    }

    public override void hideUI()
    {
        base.hideUI();
        AudioManager.instance.EffectSound_Play(EffectSound.UI_Close);
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }
}
