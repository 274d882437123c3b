/*
 * Scrolls the horizontal texture offset of BlackHoleSkin's first material in FixedUpdate. It first
 * spins freely; after Hole_FinalAnser it restarts from an offset chosen by m_BounsType and slows
 * to a stop. Enabling resets the spin and tints every particle material with the first fade color,
 * while StartChage recolors the eighth particle system from LightColor. The phase flags and
 * counters are shared by FixedUpdate, ReSetBlackHole, Hole_FinalAnser and ColorSet.
 */
using UnityEngine;
using UnityEngine.UI;

public class Magic_Aluren : MonoBehaviour
{
    public float speed = 0.7f;
    private static Magic_Aluren instance;
    public static Magic_Aluren Instance;
    [SerializeField]
    public Color[] Fade_Color;
    public ParticleSystem[] Color_Mat;
    public Material[] magic_model;
    public MeshRenderer BlackHoleSkin;
    private float Roation_time;
    public AnimationCurve Hole_Curve01, Hole_Curve02;
    float ExtraTime;
    bool hole_Answer;
    bool isRoation;
    float answer_pos;
    float Roation_pos;
    bool start_stop;
    /// <summary>
    /// Enum values read as hundredths of the texture offset, e.g. 30 gives 0.3, unless isExtra
    /// makes Hole_FinalAnser use its fixed offsets.
    /// </summary>
    public enum BounsType
    {
        魔鍋 = 60,
        密室 = 0,
        水晶球 = 30,
    }
    bool isExtra = true;
    public BounsType m_BounsType = BounsType.魔鍋;
    private float m_Speed_gx = 1;
    void Awake()
    {
        // Only the first Awake sets Instance; later copies leave it pointing at the first.
        if (Instance == null)
            Instance = this;

    }
    private void OnEnable()
    {
        loop = 0;
        ColorSet(Fade_Color[0]);
        ReSetBlackHole();
        isAuto = true;
        for (int i = 0; i < Color_Mat.Length; i++)
        {
            // Reading material on the renderer gives that renderer its own material instance, so
            // the tint does not touch the shared asset.
            Color_Mat[i].GetComponent<ParticleSystemRenderer>().material.SetColor("_TintColor", Endcolor);
        }
    }
    void FixedUpdate()
    {
        // Speed factor from Hole_Curve01; Roation_time only advances in the answer phase, by 0.005
        // per step up to 3, so the first free spin uses the curve's value at 0.
        m_Speed_gx = Hole_Curve01.Evaluate(Roation_time);
        if (hole_Answer)
        {
            if (Roation_time < 3)
            {
                Roation_time += 0.005f;
            }
            if (start_stop)
            {
                // Once the spin has ended, this phase adds Hole_Curve02(ExtraTime)/1000 per step
                // for 61 steps (ExtraTime 1 to 61), then both phases stop.
                if (isExtra)
                {
                    ExtraTime++;
                    Roation_pos += Hole_Curve02.Evaluate(ExtraTime) / 1000;

                    if (ExtraTime > 60)
                    {
                        hole_Answer = false;
                        isRoation = false;
                    }
                }
                else
                {
                    hole_Answer = false;
                    isRoation = false;
                }
            }

        }
        if (isRoation)
        {
            // Each step adds 0.0145 times the curve factor, and the offset resets to 0 once it
            // reaches 1.
            Roation_pos += 0.0145f * m_Speed_gx;

            if (Roation_pos >= 1)
            {
                Roation_pos = 0;
            }
            // m_Speed_time counts 0 to 251, so the spin runs 252 steps before start_stop opens the
            // stop phase.
            if (m_Speed_time > 250)
            {
                start_stop = true;
                isRoation = false;
            }
            else
                m_Speed_time++;
        }
        // The offset is only written while spinning or answering, so it freezes at its last value
        // once both phases end.
        if (isRoation || hole_Answer)
            BlackHoleSkin.materials[0].SetTextureOffset("_DiffuseMap", new Vector2(Roation_pos, 1));
    }
    private float m_Speed_time = 0;
    /// <summary>
    /// Restarts the free spin by clearing every counter and phase flag; Roation_pos is kept, so the
    /// spin continues from where it was.
    /// </summary>
    void ReSetBlackHole()
    {
        m_Speed_time = 0;
        isRoation = true;
        start_stop = false;
        hole_Answer = false;
        ExtraTime = 0;
        Roation_time = 0;
    }
    /// <summary>
    /// Jumps to the answer offset and enters the answer phase. It does not set isRoation, so if the
    /// free spin has already ended, start_stop stays false and the offset simply holds at
    /// answer_pos.
    /// </summary>
    public void Hole_FinalAnser()
    {
        m_Speed_time = 0;
        start_stop = false;
        hole_Answer = true;
        Roation_time = 0;
        // Example: with isExtra cleared, 魔鍋 (60) gives 0.6; with isExtra set, the switch gives
        // 0.66.
        answer_pos = (int)m_BounsType / 100f;
        if (isExtra)
        {
            switch (m_BounsType)
            {
                case BounsType.水晶球:
                    answer_pos = 0.33f;
                    break;
                case BounsType.密室:
                    answer_pos = 0f;
                    break;
                case BounsType.魔鍋:
                    answer_pos = 0.66f;
                    break;
                default:
                    break;
            }
        }
        Roation_pos = answer_pos;
    }
    private float m_final_gx = 0;
    private int type_No = 0;
    private float progress;
    private int loop;
    private bool isChagging;
    public Color LightColor = new Color();
    private Color Endcolor;
    private Color final_Color;
    private Color StartColor = Color.white;
    /// <summary>
    /// Needs at least eight entries in Color_Mat; the start color is LightColor raised by 0.1 per
    /// channel, and _EndColor is kept only when _isAuto is false.
    /// </summary>
    public void StartChage(Color _EndColor, bool _isAuto = false)
    {
        loop = 0;
        isAuto = _isAuto;
        var main0 = Color_Mat[7].main;
        main0.startColor = new Color(LightColor.r + 0.1f, LightColor.g + 0.1f, LightColor.b + 0.1f);
        if (!isAuto)
        {
            final_Color = _EndColor;
        }
    }
    bool isAuto = true;
    /// <summary>
    /// Starts a color pass toward _EndColor and counts it in loop; it also switches the free spin
    /// back on.
    /// </summary>
    void ColorSet(Color _EndColor)
    {
        isRoation = true;
        loop++;
        progress = 0;
        isChagging = true;
        Endcolor = _EndColor;
    }
}
