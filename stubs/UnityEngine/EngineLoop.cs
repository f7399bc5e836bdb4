// A stand-in for the Unity engine, not Unity. The engine's frame step, which Unity has no name for: Start once,
// Update and the due coroutines on the behaviours of active objects, then the time moves on.
namespace UnityEngine
{
    public static class EngineLoop
    {
        public static void Step(float dt)
        {
            foreach (var go in GameObject.all.ToArray())
                foreach (var b in go.GetComponents<MonoBehaviour>())
                    if (go.activeInHierarchy) b.Tick();
            Time.now += dt;
        }
    }
}
