/*
 * Describes a tool picked up during play. Type and name are plain fields, while birth time and
 * used range are floats, each kept beside its MD5Ex.encrypt string and rechecked on every read.
 */
using UnityEngine;
using Core.Kernel.Cipher;

public class InGameTool
{

    public JINX_TOOL_TYPE inGameToolType;
    
    public string toolName;
    
    private float _toolBornTime;
    private string _md5_toolBornTime = "";
    public float toolBornTime
    {
        get
        {
            // A mismatch means the float was changed without this setter, so the read throws
            // instead of returning it.
            if (!_md5_toolBornTime.Equals(MD5Ex.encrypt(_toolBornTime))) 
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _toolBornTime;
        }
        set
        {
            _toolBornTime = value;
            _md5_toolBornTime = MD5Ex.encrypt(_toolBornTime);
        }
    }
    
    private float _toolUsedRange;
    private string _md5_toolUsedRange = "";
    public float toolUsedRange
    {
        get
        {
            if (!_md5_toolUsedRange.Equals(MD5Ex.encrypt(_toolUsedRange))) 
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return _toolUsedRange;
        }
        set
        {
            _toolUsedRange = value;
            _md5_toolUsedRange = MD5Ex.encrypt(_toolUsedRange);
        }
    }
}
