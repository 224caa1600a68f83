// Stand-in for Unity: UnityEngine.JsonUtility. Writes and reads the public and [SerializeField]
// fields of [Serializable] types (no properties); the JSON text itself is handled by
// System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            return ToNode(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        /// <summary>
        /// Empty text gives null; fields missing from the text keep their defaults; malformed text
        /// throws ArgumentException, as Unity's does.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default;
            }
            try
            {
                return (T)FromNode(JsonNode.Parse(json), typeof(T));
            }
            catch (JsonException exception)
            {
                throw new ArgumentException("JSON parse error: " + exception.Message);
            }
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            // Fields are picked without checking that their declared type is [Serializable],
            // unlike Unity, which skips fields of custom classes that lack the attribute.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly);
        }

        private static Type ElementType(Type type)
        {
            return type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
        }

        private static JsonNode ToNode(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case string text:
                    return JsonValue.Create(text);
                case bool flag:
                    return JsonValue.Create(flag);
                case int number:
                    return JsonValue.Create(number);
                case float number:
                    return JsonValue.Create(number);
                case double number:
                    return JsonValue.Create(number);
                case Enum choice:
                    return JsonValue.Create(Convert.ToInt32(choice));
                // A list or array passed straight to ToJson becomes a JSON array here, unlike
                // Unity, which serializes only objects at the top level.
                case IList list:
                    return new JsonArray(list.Cast<object>().Select(ToNode).ToArray());
                // Primitives not matched above, such as long or byte, reach this branch and come
                // out as an empty object, unlike Unity, which writes them as numbers.
                default:
                    var node = new JsonObject();
                    foreach (FieldInfo field in Fields(value.GetType()))
                    {
                        // UnityEngine.Object fields are left out entirely here, unlike Unity,
                        // which writes such references as instance IDs.
                        if (!typeof(Object).IsAssignableFrom(field.FieldType))
                        {
                            node[field.Name] = ToNode(field.GetValue(value));
                        }
                    }
                    return node;
            }
        }

        private static object FromNode(JsonNode node, Type type)
        {
            if (node == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string))
            {
                return node.GetValue<string>();
            }
            if (type == typeof(bool))
            {
                return node.GetValue<bool>();
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, node.GetValue<int>());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(node.GetValue<double>(), type);
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                Type elementType = ElementType(type);
                object[] items = node.AsArray().Select(item => FromNode(item, elementType)).ToArray();
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(elementType, items.Length);
                    Array.Copy(items, array, items.Length);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            object result = Activator.CreateInstance(type, true);
            JsonObject fields = node.AsObject();
            foreach (FieldInfo field in Fields(type))
            {
                if (fields.TryGetPropertyValue(field.Name, out JsonNode fieldNode) && !typeof(Object).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(result, FromNode(fieldNode, field.FieldType));
                }
            }
            return result;
        }
    }
}
