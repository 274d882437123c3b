/*
 * Static helpers that reshape reel-symbol data between flat lists and per-column grids, queues and
 * stacks.
 */
using System.Collections.Generic;

public class SlotTools
{
    /// <summary>
    /// Each list value, less 1, goes into a 5-by-3 grid at the column and row given by
    /// order[count]. For example, order[0] = {2,1} and list[0] = 7 put 6 at array[2][1]. Cells that
    /// no entry points to stay 0, and order needs at least as many entries as list.
    /// </summary>
    public static int[][] DataToArray(List<int> list, int[][] order)
    {
        int x = 0, y = 1;
        int[][] array = new int[5][];
        for (int i = 0; i < array.Length; i++)
            array[i] = new int[3];
        for (int count = 0; count < list.Count; count++)
            array[order[count][x]][order[count][y]] = list[count] - 1;
        return array;
    }

    public static Queue<int>[] ArrayToList(int[][] data)
    {
        Queue<int>[] result = new Queue<int>[data.Length];
        for (int counter = 0; counter < result.Length; counter++)
        {
            // Each inner array becomes one queue that dequeues in array order.
            result[counter] = new Queue<int>(data[counter]);
        }
        return result;
    }


    public static Stack<int>[] DataToList(List<int> data, int[,] order)
    {
        // Fills order row by row in place; with 3 columns, index 4 goes to [1,1]. Cells past
        // data.Count keep their earlier values.
        for (int index = 0; index < data.Count; index++)
            order[index / order.GetLength(1), index % order.GetLength(1)] = data[index];

        Stack<int>[] result = new Stack<int>[order.GetLength(0)];
        for (int index = 0; index < result.Length; index++)
        {
            result[index] = new Stack<int>();
            // Pushing from the last column to the first means popping a stack returns its row
            // starting at column 0.
            for (int counter = order.GetLength(1) - 1; counter >= 0; counter--)
                result[index].Push(order[index, counter]);
        }
        return result;
    }
}
