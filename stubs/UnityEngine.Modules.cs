// Stand-in for the Unity engine's modules: UnityEngine.SceneManagement, UnityEngine.UI and
// UnityEngine.EventSystems, with only the members the game calls.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Stand-in only: the scenes of the build, each built in code, registered by the start.</summary>
        public static Action[] scenes;
        internal static int pending = -1;

        public static void LoadScene(int index) => pending = index;

        /// <summary>At the next frame: the scene's objects go and the new scene is built, then woken.</summary>
        internal static void LoadPending()
        {
            if (pending < 0)
                return;
            var build = scenes[pending];
            pending = -1;
            foreach (var g in GameObject.all.ToArray())
                g.Kill();
            Player.building = true;
            build();
            Player.building = false;
            foreach (var g in GameObject.all.ToArray())
                if (g.transform.parent is null)
                    Player.Wake(g);
        }
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public int currentVertCount { get; private set; }

        public void Clear() => currentVertCount = 0;
        public void AddVert(Vector3 position) => currentVertCount++;
    }

    public class Graphic : MonoBehaviour
    {
        public bool raycastTarget = true;

        public virtual void SetMaterialDirty() { }
        public virtual void SetVerticesDirty() { }

        /// <summary>By default a graphic draws a quad.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            for (int i = 0; i < 4; i++)
                vh.AddVert(new Vector3());
        }

        /// <summary>Stand-in only: what the canvas does when it draws the graphic.</summary>
        public void Rebuild(VertexHelper vh) => OnPopulateMesh(vh);
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public int pixelDragThreshold = 10;

        public static EventSystem current => FindObjectOfType<EventSystem>();
    }
}
