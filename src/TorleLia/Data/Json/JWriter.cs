/*
 * Declares the writer's context states and exporter delegates that emit an object through a
 * JsonWriter.
 */
namespace TorleLia.Data.Json
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

}
