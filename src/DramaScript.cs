/*
 * Base class for one step run by DramaController: a subclass starts its work in Begin, and End
 * hands control back so the controller begins the next script.
 */
using UnityEngine;

[System.Serializable]
public abstract class DramaScript
{
    public bool isPlayOnce;

    protected DramaController controller;

    public abstract void Begin();

    public abstract void Update();

    public DramaScript(DramaController dc)
    {
        controller = dc;
    }

    public virtual void End()
    {
        controller.PlayNextDramaScirpt();
    }

    public virtual void ResetSelf(bool need)
    {

    }
}
