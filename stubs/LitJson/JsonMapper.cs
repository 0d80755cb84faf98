// LitJson 的替代品 (a replacement for LitJson, not served here)：只有脚本用到的成员，解析交给 System.Text.Json。
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        readonly JsonElement element;

        public JsonData(JsonElement element)
        {
            this.element = element;
        }

        /// <summary>
        /// Only arrays have a count here; LitJson also counts an object's properties.
        /// </summary>
        public int Count => element.GetArrayLength();
        public JsonData this[int index] => new JsonData(element[index]);
        public JsonData this[string key] => new JsonData(element.GetProperty(key));

        //字符串给出不带引号的值
        public override string ToString() => element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json) => new JsonData(JsonDocument.Parse(json).RootElement.Clone());
    }
}
