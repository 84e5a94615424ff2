/*
 * Describes a tool offered before a run. Its cost string is stored with the string MD5Ex.encrypt
 * gives for it, and each read recomputes that string and throws if the two differ.
 */
using UnityEngine;
using Core.Kernel.Cipher;

public class PreGameTool
{
    public JINX_TOOL_TYPE preToolType;
    
    public string toolName;
    
    public string toolDescription;
    private string _toolCost;
    private string _md5_toolCost = "";
    public string toolCost
    {
        get
        {
            if (!_md5_toolCost.Equals(MD5Ex.encrypt(_toolCost))) 
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _toolCost;
        }
        set
        {
            _toolCost = value;
            _md5_toolCost = MD5Ex.encrypt(_toolCost);
        }
    }
}
