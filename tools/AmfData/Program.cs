using System;
using System.Collections.Specialized;
using System.IO;
using System.Text.Json;
using AMF;

/// <summary>
/// Rewrites the game's config tables: each table source "&lt;Name&gt;Bin...json" in the data folder
/// (StreamingAssets, or the folder given) becomes the AMF3 file "&lt;Name&gt;Bin....bin" beside it,
/// written with the game's own AMF writer. A JSON object becomes an AMF object, an array an
/// array, a whole number an integer, any other number a double.
/// Usage: dotnet run --project tools/AmfData [data folder]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : "StreamingAssets";
        if (!Directory.Exists(folder))
        {
            Console.Error.WriteLine("No data folder " + Path.GetFullPath(folder));
            return 1;
        }

        string[] sources = Directory.GetFiles(folder, "*Bin*.json");
        Array.Sort(sources, StringComparer.Ordinal);
        foreach (string source in sources)
        {
            object table;
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(source)))
            {
                table = ToAmfValue(document.RootElement);
            }
            string target = Path.ChangeExtension(source, ".bin");
            File.WriteAllBytes(target, AMF3Writer.ToBytes(table));
            Console.WriteLine(Path.GetFileName(source) + " -> " + Path.GetFileName(target));
        }
        return 0;
    }

    private static object ToAmfValue(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                // Kept in the source's order, so that the same source gives the same bytes.
                OrderedDictionary result = new OrderedDictionary();
                foreach (JsonProperty property in element.EnumerateObject())
                    result[property.Name] = ToAmfValue(property.Value);
                return result;
            case JsonValueKind.Array:
                object[] items = new object[element.GetArrayLength()];
                int index = 0;
                foreach (JsonElement item in element.EnumerateArray())
                    items[index++] = ToAmfValue(item);
                return items;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                int intValue;
                if (element.TryGetInt32(out intValue))
                    return intValue;
                long longValue;
                if (element.TryGetInt64(out longValue))
                    return longValue;
                return element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}
