/*
 * Keeps the text as the user typed it in textStore and shows ArabicSupport.ArabicFixer.Fix of that
 * text in the attached UIInput. While textStore holds no Arabic, the field's value is copied
 * straight in. Once it does, each change is merged into textStore at an index worked out from the
 * caret, then fixed and written back. Update handles Backspace by removing a character from
 * textStore and setting BackpasceIsFinish, so the next change callback does not merge that write
 * again. Start, or a call to Init, must bind the input before any of this runs.
 */
using BrireRel;
using UnityEngine;

public class ArabicInputFix : MonoBehaviour
{
    UIInput InputLabel;
    /// <summary>
    /// Unfixed text; every edit is worked out against this string, not against the displayed value.
    /// </summary>
    public string textStore = "";
    bool BackpasceIsFinish = false;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            if (ArabicCharChecker.IsArabicText(textStore))
            {
                // If the field is already shorter than textStore, the removed position is rebuilt
                // from the caret; at equal lengths the last stored character is dropped.
                if (InputLabel.value.Length < textStore.Length)
                {
                    textStore = BackspaceTextNotInLeft(InputLabel.value, textStore);
                }
                else if (InputLabel.value.Length == textStore.Length)
                {
                    textStore = BackspaceText(textStore);
                }
                InputLabel.value = ArabicSupport.ArabicFixer.Fix(textStore, false, false);
                BackpasceIsFinish = true;
            }
        }
    }

    void Start()
    {
        Init(GetComponent<UIInput>());
    }

    public void Init(UIInput InputLab)
    {
        InputLabel = InputLab;
        EventDelegate.Add(InputLabel.onChange, OnValueChange);
    }

    void OnValueChange()
    {
        if (ArabicCharChecker.IsArabicText(textStore))
        {
            // A shorter value here comes from a deletion, which Update handles.
            if (InputLabel.value.Length < textStore.Length)
            {
                return;
            }
            else if (BackpasceIsFinish)
            {
                Debug.Log("textStore==" + textStore);
                BackpasceIsFinish = false;
            }
            else
            {
                textStore = InputChar(InputLabel.value, textStore);
                // When the first two stored characters are both non-Arabic, the leading non-Arabic
                // run is reordered by FixOtherChar before fixing.
                if (!ArabicCharChecker.IsArabicChar(textStore[0]) && !ArabicCharChecker.IsArabicChar(textStore[1]))
                {
                    textStore = FixOtherChar(textStore);
                }
                InputLabel.value = ArabicSupport.ArabicFixer.Fix(textStore, false, false);
            }
        }
        else
        {
            textStore = InputLabel.value;
            if (ArabicCharChecker.IsArabicText(textStore))
            {
                // Moving the caret to 0 makes the next InputChar call take its append branch.
                InputLabel.selectionStart = 0;
                InputLabel.selectionEnd = 0;
            }
        }
    }
    /// <summary>
    /// Keeps the non-Arabic prefix, rotated by ChangeOtherChar, and then the rest from the first
    /// Arabic character on; for "ab" followed by Arabic text the prefix becomes "ba".
    /// </summary>
    string FixOtherChar(string NeedChangeStr)
    {
        string resultStr = "";
        int ArabicCharIndex = 0;
        for (int i = 0; i < NeedChangeStr.Length; i++)
        {
            if (!ArabicCharChecker.IsArabicChar(NeedChangeStr[i]))
            {
                resultStr += NeedChangeStr[i].ToString();
            }
            else
            {
                ArabicCharIndex = i;
                break;
            }
        }
        resultStr = ChangeOtherChar(resultStr);
        for (int i = ArabicCharIndex; i < NeedChangeStr.Length; i++)
        {
            resultStr += NeedChangeStr[i].ToString();
        }
        return resultStr;
    }
    /// <summary>
    /// Moves the first character to the end, so "abc" becomes "bca"; FixOtherChar only calls this
    /// when textStore[0] is non-Arabic, so the prefix is never empty.
    /// </summary>
    string ChangeOtherChar(string NeedChangeStr)
    {
        string resultStr = "";
        for (int i = 1; i < NeedChangeStr.Length; i++)
        {
            resultStr += NeedChangeStr[i].ToString();
        }
        resultStr += NeedChangeStr[0].ToString();
        return resultStr;
    }

    string BackspaceText(string Str)
    {
        string ResultStr = "";
        for (int i = 0; i < Str.Length - 1; i++)
        {
            ResultStr += Str[i].ToString();
        }
        return ResultStr;
    }

    string BackspaceTextNotInLeft(string IsChangedStr, string NeedChangeStr)
    {
        int OtherAddLength = NeedChangeStr.Length - IsChangedStr.Length;
        string ResultStr = "";
        if (OtherAddLength < 2)
        {
            // The caret index is mirrored into textStore: for length 5 and caret 1 the index is 5
            // - 1 - 1 = 3. If that character is Arabic, the one before it is removed; otherwise
            // that character itself is removed.
            int TargetIndex = NeedChangeStr.Length - InputLabel.selectionStart - 1;
            if (ArabicCharChecker.IsArabicChar(NeedChangeStr[TargetIndex]))
            {
                for (int i = 0; i < NeedChangeStr.Length; i++)
                {
                    if (i != TargetIndex - 1)
                    {
                        ResultStr += NeedChangeStr[i].ToString();
                    }
                }
            }
            else
            {
                for (int i = 0; i < NeedChangeStr.Length; i++)
                {
                    if (i != TargetIndex)
                    {
                        ResultStr += NeedChangeStr[i].ToString();
                    }
                }
            }
            InputLabel.selectionStart = InputLabel.selectionStart + OtherAddLength;
            InputLabel.selectionEnd = InputLabel.selectionEnd + OtherAddLength;
        }
        else
        {
            // For a larger loss, text up to the mirrored caret is kept and copying resumes after
            // the lost span: with textStore length 8, field length 5 and caret 2, indexes 0 to 2
            // and 6 to 7 are kept.
            int above = IsChangedStr.Length - InputLabel.selectionStart + OtherAddLength;
            for (int i = 0; i < IsChangedStr.Length - InputLabel.selectionStart; i++)
            {
                ResultStr += NeedChangeStr[i].ToString();
            }
            for (int i = above; i < NeedChangeStr.Length; i++)
            {
                ResultStr += NeedChangeStr[i].ToString();
            }
        }
        return ResultStr;
    }

    string InputChar(string IsChangedStr, string NeedChangeStr)
    {
        string ResultStr = "";
        int OtherAddLength = IsChangedStr.Length - NeedChangeStr.Length;
        // A caret at 0 or 1 appends the field's first character to textStore and parks the caret
        // at 0.
        if (InputLabel.selectionStart < 2)
        {
            ResultStr = NeedChangeStr + IsChangedStr[0].ToString();
            InputLabel.selectionStart = 0;
            InputLabel.selectionEnd = 0;
        }
        else
        {
            // Otherwise the added characters sit just before the caret: with caret 4 and one added
            // character, textStore[0..2] is kept, field[3] is inserted, textStore from index 3
            // follows, and the caret moves back to 3.
            int OtherStartIndex = InputLabel.selectionStart - OtherAddLength;
            for (int i = 0; i < OtherStartIndex; i++)
            {
                ResultStr += NeedChangeStr[i].ToString();
            }
            for (int i = OtherStartIndex; i < InputLabel.selectionStart; i++)
            {
                ResultStr += IsChangedStr[i].ToString();
            }
            for (int i = OtherStartIndex; i < NeedChangeStr.Length; i++)
            {
                ResultStr += NeedChangeStr[i].ToString();
            }
            InputLabel.selectionStart = InputLabel.selectionStart - OtherAddLength;
            InputLabel.selectionEnd = InputLabel.selectionEnd - OtherAddLength;
        }
        return ResultStr;
    }


}
