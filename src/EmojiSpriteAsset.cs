/*
 * Holds a serializable list of emoji sprite entries, each pairing an ID and name with a sprite,
 * pivot and rect.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmojiSpriteAsset : ScriptableObject {
   public List<EmojiSpriteInfo> listSpriteInfor;
}

[System.Serializable]
public class EmojiSpriteInfo
{
   public int ID;
   public string name;
   public Vector2 pivot;
   public Rect rect;
   public Sprite sprite;
}
