/// <summary>
/// Contract for an item that keeps its index and creates or updates data by index.
/// </summary>
public interface IInfiniteItem
{
    int itemIndex { get; set; }

    void CreateData(int index);

    void UpdateData(int index);
}
