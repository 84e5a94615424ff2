// Stand-in for Unity UI (UnityEngine.UI.InputField, UnityEngine.EventSystems.UIBehaviour): a text field that keeps
// the text set on it; nothing is drawn and no keyboard opens.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class InputField : EventSystems.UIBehaviour
    {
        public string text { get; set; } = "";
    }
}
