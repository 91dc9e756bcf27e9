// Stand-in for the Unity engine's UnityEngine.JsonUtility, on System.Text.Json with the engine's
// serialization rules: the public instance fields of a class or struct (not properties, nor
// [NonSerialized] fields), nested classes only when [Serializable], arrays and lists never null
// after reading, byte[] as an array of numbers, enums as numbers, unknown names skipped, and a
// dictionary or list given to ToJson written as "{}".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions s_Options = CreateOptions();

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_Options);
        }

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            // A dictionary or list has no serialized fields of its own.
            return obj is IEnumerable ? "{}" : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
        }

        private static JsonSerializerOptions CreateOptions()
        {
            DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(Serialized);
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                IncludeFields = true,
                TypeInfoResolver = resolver,
            };
            options.Converters.Add(new ByteArrayAsNumbers());
            return options;
        }

        /// <summary>
        /// Keeps only the serialized fields of an object and fills its null arrays after reading.
        /// </summary>
        private static void Serialized(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            List<FieldInfo> arrays = new List<FieldInfo>();
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                FieldInfo field = info.Properties[i].AttributeProvider as FieldInfo;
                if (field == null || !field.IsPublic || field.IsNotSerialized || field.IsInitOnly || field.IsLiteral || !IsSerializable(field.FieldType))
                {
                    info.Properties.RemoveAt(i);
                }
                else if (field.FieldType.IsArray || IsList(field.FieldType))
                {
                    arrays.Add(field);
                }
            }
            if (arrays.Count > 0)
            {
                info.OnDeserialized = obj =>
                {
                    foreach (FieldInfo field in arrays)
                    {
                        if (field.GetValue(obj) == null)
                        {
                            field.SetValue(obj, field.FieldType.IsArray
                                ? Array.CreateInstance(field.FieldType.GetElementType(), 0)
                                : Activator.CreateInstance(field.FieldType));
                        }
                    }
                };
            }
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsSerializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
            {
                return true;
            }
            if (type.IsArray)
            {
                return type.GetArrayRank() == 1 && IsSerializable(type.GetElementType());
            }
            if (IsList(type))
            {
                return IsSerializable(type.GetGenericArguments()[0]);
            }
            return !typeof(IEnumerable).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false);
        }

        private sealed class ByteArrayAsNumbers : JsonConverter<byte[]>
        {
            public override byte[] Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                List<byte> bytes = new List<byte>();
                while (reader.Read() && reader.TokenType != JsonTokenType.EndArray)
                {
                    bytes.Add(reader.GetByte());
                }
                return bytes.ToArray();
            }

            public override void Write(Utf8JsonWriter writer, byte[] value, JsonSerializerOptions options)
            {
                writer.WriteStartArray();
                foreach (byte b in value)
                {
                    writer.WriteNumberValue(b);
                }
                writer.WriteEndArray();
            }
        }
    }
}
