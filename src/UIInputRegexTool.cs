/*
 * Caps an NGUI input at MaxLine displayed lines, checked on every change; zero or less turns the
 * limit off.
 */
using UnityEngine;

[RequireComponent(typeof(UIInput))]
public class UIInputRegexTool : MonoBehaviour
{
    public int MaxLine;
    private UIInput input;

    void Awake()
    {
        input = GetComponent<UIInput>();
    }
    
    void Start()
    {
        input.onChange.Add(new EventDelegate(this, "OnChange"));
    }

    private void OnChange()
    {
        if (MaxLine <= 0)
        {
            return;
        }

        string[] strings = input.label.processedText.Split('\n');

        if (strings.Length > MaxLine) //超过行数限制
        {
            string newStr = "";

            for (int i = 0; i < MaxLine; i++)
            {
                newStr += strings[i];
        
                if (i < MaxLine - 1)
                {
                    // Only line breaks present in the typed value are kept; breaks that come from
                    // label wrapping are dropped. With MaxLine 2, the value ab, newline, cd,
                    // newline, ef is cut to ab, newline, cd.
                    if (input.value[newStr.Length].Equals('\n'))
                    {
                        newStr += "\n";
                    }
                }
            }
            input.value = newStr;
        }
    }
}
