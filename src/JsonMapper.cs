/*
 * Wraps LitJson's mapper. The static constructor registers conversions before the first ToObject
 * or ToJson call: floats are written as doubles and read back from doubles, and JSON integers fill
 * long fields.
 */
using System;
using LitJson;

public class JsonMapper
{
    static JsonMapper()
    {
        // Register exporter for float type.
        LitJson.JsonMapper.RegisterExporter<float>((obj, writer) => writer.Write(Convert.ToDouble(obj)));

        // Register importer for float type.
        LitJson.JsonMapper.RegisterImporter<double, float>(input => Convert.ToSingle(input));
        LitJson.JsonMapper.RegisterImporter<int, long>(input => Convert.ToInt64(input));
    }

    public static T ToObject<T>(string json)
    {
        return LitJson.JsonMapper.ToObject<T>(json);
    }

    public static string ToJson(object obj)
    {
        return LitJson.JsonMapper.ToJson(obj);
    }
}
