// Stand-in for DOTween (DG.Tweening.Core.Debugger): DOTween's log of warnings, written to Unity's log.
namespace DG.Tweening.Core
{
    public static class Debugger
    {
        public static void LogWarning(object message) => UnityEngine.Debug.LogWarning("DOTWEEN ► " + message);
    }
}
