using UnityEngine;

/// <summary>
/// Reads the take files.
/// </summary>
public static class AMPlayer
{
    public static class Serializer
    {
        /// <summary>
        /// The take the JSON text holds; arrays it leaves out come back empty.
        /// </summary>
        public static JSONTake GetJsonTake(string json)
        {
            return JsonUtility.FromJson<JSONTake>(json);
        }
    }
}
