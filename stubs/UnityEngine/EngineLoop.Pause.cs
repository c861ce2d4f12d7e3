// Stand-in for the player being paused and resumed by the OS (stand-in-only entry; engine not available here).
namespace UnityEngine
{
    public static partial class EngineLoop
    {
        // Sends OnApplicationPause(paused) to every active behaviour, as Unity does.
        public static void Pause(bool paused)
        {
            foreach (var mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_go.activeInHierarchy) Messages.Call(mb, "OnApplicationPause", paused);
        }
    }
}
