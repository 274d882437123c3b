using System;
using System.Collections.Generic;

/// <summary>
/// Holds the game's stages, one per StageType, and runs the current one. A stage is made the first
/// time its type is entered, from the BasicStage class that the StageType value names, and is kept
/// afterwards, so that getStageByType reaches it and what was set on it lasts until it is entered
/// again.
/// </summary>
public class StageManager
{
    private static StageManager m_instance = null;

    private Dictionary<StageType, BasicStage> m_stageTable = new Dictionary<StageType, BasicStage>();
    private BasicStage m_nowStage = null;
    private StageType m_nowStageType;

    public E_Country language;
    public StageType startStageType;
    public bool TouchScreenEnter = true;

    public static StageManager instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new StageManager();
            return m_instance;
        }
    }

    /// <summary>
    /// Forgets every stage; the next changeStage makes its stage anew.
    /// </summary>
    public void init()
    {
        m_stageTable.Clear();
        m_nowStage = null;
        m_nowStageType = default(StageType);
    }

    /// <summary>
    /// Suspends the current stage and enters the stage of the type, which is current before it
    /// starts. A stage that was entered before is resumed when isResume is set; otherwise the stage
    /// is initialised with param, also when it is the current one.
    /// </summary>
    public void changeStage(StageType type, ChangeStageParamater param = null, bool isResume = false)
    {
        if (m_nowStage != null)
            m_nowStage.suspend();

        BasicStage stage;
        bool isKept = m_stageTable.TryGetValue(type, out stage);
        if (!isKept)
        {
            stage = createStage(type);
            m_stageTable.Add(type, stage);
        }

        m_nowStage = stage;
        m_nowStageType = type;

        if (isKept && isResume)
            stage.resume();
        else
            stage.init(param);
    }

    public BasicStage getNowStage()
    {
        return m_nowStage;
    }

    public StageType getNowStageType()
    {
        return m_nowStageType;
    }

    /// <summary>
    /// The stage of the type, or null while that type has not been entered.
    /// </summary>
    public BasicStage getStageByType(StageType type)
    {
        BasicStage stage;
        m_stageTable.TryGetValue(type, out stage);
        return stage;
    }

    public void update(float deltaTime)
    {
        if (m_nowStage != null)
            m_nowStage.update(deltaTime);
    }

    public void draw()
    {
        if (m_nowStage != null)
            m_nowStage.draw();
    }

    private BasicStage createStage(StageType type)
    {
        string className = CommonFunc.GetStringValue(type);
        Type stageClass = typeof(StageManager).Assembly.GetType(className, true);
        return (BasicStage)Activator.CreateInstance(stageClass, true);
    }
}
