/// <summary>
/// Lets a looping scroll list item receive its data as variable, untyped arguments.
/// </summary>
public interface LoopScrollRectItem
{
    void InputData(params object[] args);
}
