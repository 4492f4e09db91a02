// Not part of Unity: the hooks a host program (the example, the tests) uses to build scenes and run frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public static Action<string> SceneBuilder;

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Runtime.Frame();
        }

        public static void Quit() { Runtime.Quit(); }

        public static void Reset()
        {
            Runtime.Reset();
            SceneBuilder = null;
        }

        public static IEnumerable<GameObject> Roots { get { return Runtime.Roots; } }
    }
}
