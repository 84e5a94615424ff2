/*
 * Singleton that holds a bindable TuiType value for UI code to share, starting at TuiType.Chang.
 */
using UnityEngine;
namespace BrireRel {
    public class UIDataGlobe : SingleTon<UIDataGlobe>
    {
        public BindableProperty<TuiType> BindTuiType = new BindableProperty<TuiType>(true, TuiType.Chang);
        public override void OnInitService()
        {
            
        }
    }
}
