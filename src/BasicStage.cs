/*
 * Defines the contract every game stage implements: init with change parameters, suspend, resume,
 * per-frame update and draw, plus optional hooks for quit, moving on, resource preloading,
 * worker-thread tasks and network errors.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class BasicStage : MessageReceiveBase
{
    public abstract void init(ChangeStageParamater param);
    public abstract void suspend();
    public abstract void resume();
    public abstract void update(float deltaTime);
    public abstract void draw();

    public virtual void onApplicationQuit() {}

    public virtual void goNextStage() {}

    public virtual void getPreloadResources(List<string> resourceList) {}

    public virtual void multiThreadTask() {}

    public virtual void onNetworkIOError() {}

    public virtual void onNetworkError() {}
}
