/// <summary>
/// Exposes one integer error code through getErrorCode.
/// </summary>
public interface IErrorCode {
    int getErrorCode();
}
