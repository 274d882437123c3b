/// <summary>
/// Names the spin button's three states: START 0, STOP 1, SCORE 2.
/// </summary>
public enum HalloweenSpinBtn {
    START = 0,
    STOP = 1,
    SCORE = 2
}
