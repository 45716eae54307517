namespace TorleLia.Data.Json
{
    /// <summary>
    /// JSON写出器；JWriter.cs的委托只用到这个类型名
    /// </summary>
    public class JsonWriter
    {
    }
}
