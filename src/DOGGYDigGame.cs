using System.Collections.Generic;

/// <summary>
/// A whole dig bonus as the server drew it: each dog's score at the start, the holes dug in turn
/// (the dogs take turns by step), and the awards of the holes nobody dug, in hole order.
/// </summary>
public class DOGGYDigGame
{
    public List<long> playerStartMoney = new List<long>();
    public List<DOGGYDigAwardInfo> digProcess = new List<DOGGYDigAwardInfo>();
    public List<DOGGYDigAwardInfo> leftHoles = new List<DOGGYDigAwardInfo>();
}
