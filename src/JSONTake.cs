using System;

/// <summary>
/// A cut-scene take as its JSON text holds it (read by AMPlayer.Serializer): its actions, each on
/// the object its go names, and the names of the models (prefabs) it instantiates.
/// </summary>
[Serializable]
public class JSONTake
{
    public JSONAction[] actions;
    public string[] modelNames;
}
