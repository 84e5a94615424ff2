// Stand-in for Colorful FX (Colorful): camera image effects. Nothing is rendered here, so each effect is a component
// that keeps its settings and its enabled state for the game to set and read.

namespace Colorful
{
    using UnityEngine;

    public abstract class BaseEffect : MonoBehaviour { }

    public class BleachBypass : BaseEffect { }
    public class ChromaticAberration : BaseEffect { }
    public class Convolution3x3 : BaseEffect { }
    public class Grayscale : BaseEffect { }
    public class HueSaturationValue : BaseEffect { }
    public class PhotoFilter : BaseEffect { }
    public class RadialBlur : BaseEffect { }
    public class VintageFast : BaseEffect { }

    public class HueFocus : BaseEffect
    {
        public float Hue;
        public float Range;
        public float Boost;
        public float Amount;
    }
}
