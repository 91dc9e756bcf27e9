/*
 * Asset that stores a serialized list of sprites and looks them up by each sprite's own name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Framework
{
    public class UISpriteAsset : ScriptableObject
    {
		[SerializeField]
		public List<UnityEngine.Sprite> sprites = new List<UnityEngine.Sprite>();

        public void Clear()
        {
            sprites.Clear();
        }

        public void Set(string name, Sprite sp)
        {
            sprites.Add(sp);
        }

        public Sprite Get(string name)
        {
        // Returns the first sprite whose name matches, or null when none does.
        return sprites.Find( (Sprite sp) => { return sp.name == name; } );
        }
    }
}
