/*
 * Writes one render queue value into the materials of this object's and its children's renderers
 * when the component starts. RenderQueueAutoSort collects that value from each modifier.
 */
using UnityEngine;

namespace Framework
{
    [ExecuteInEditMode, AddComponentMenu("PelvoTia Component/RenderQueueModifier_ForArtist")]
    public class RenderQueueModifier_ForArtist : MonoBehaviour
    {

        public int currentID;
        public int renderQueue = 3000;
        public int shareID = -1;

        // Use this for initialization
        void Start()
        {
            // The overload without an argument skips inactive children. Each .material access
            // creates an instance per renderer, so the shared asset keeps its own queue.
            Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
            if (renderers != null)
            {
                for (int i = 0, max = renderers.Length; i < max; i++)
                {
                    renderers[i].material.renderQueue = renderQueue;
                }
            }
        }

        public void SavePrefab()
        {
            Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
            if (renderers != null)
            {
                for (int i = 0, max = renderers.Length; i < max; i++)
                {
                }
            }
        }

        public void CancelSave()
        {
            Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
            if (renderers != null)
            {
                for (int i = 0, max = renderers.Length; i < max; i++)
                {
                }
            }
        }
    } 
}
