/// <summary>
/// Names release builds with explicit values: Old 0, FORMAL 1, FORMAL_QA 2.
/// </summary>
public enum GameRelease {		// 不可以改名
	Old = 0,
	FORMAL = 1,
    FORMAL_QA = 2,
}
