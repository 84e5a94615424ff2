/*
 * Describes one breakthrough band: a level range from startLevelRange to endLevelRange, plus four
 * outcomes, levelUp0 to levelUp3, each paired with a probability float. The pairs have the same
 * shape as BreakThroughProb's value and prob. Every member follows one guarded pattern: the setter
 * stores the value and MD5Ex.encrypt of it, and the getter recomputes that string and throws
 * System.Exception on a mismatch. Nothing here checks that the range is ordered or that the
 * probabilities add up to anything. Callers read the members and apply those rules themselves.
 */
using Core.Kernel.Cipher;

public class WeaponBreakThroughInfo
{
    /// <summary>
    /// Only the startLevelRange setter refreshes this check string. Changing the backing field any
    /// other way makes the next read throw, unless the new value encrypts to the same string.
    /// </summary>
    private string _md5_startLevelRange = "";
    private int _startLevelRange;
    /// <summary>
    /// Lower bound of the band. endLevelRange is stored independently, and nothing keeps it at or
    /// above this value.
    /// </summary>
    public int startLevelRange
    {
        get
        {
            if (!_md5_startLevelRange.Equals(MD5Ex.encrypt(_startLevelRange))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
            return _startLevelRange;
        }
        set
        {
            _startLevelRange = value;
            _md5_startLevelRange = MD5Ex.encrypt(_startLevelRange);
        }
    }
    private string _md5_endLevelRange = "";
    private int _endLevelRange;
    public int endLevelRange
    {
        get
        {
            if (!_md5_endLevelRange.Equals(MD5Ex.encrypt(_endLevelRange))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
            return _endLevelRange;
        }
        set
        {
            _endLevelRange = value;
            _md5_endLevelRange = MD5Ex.encrypt(_endLevelRange);
        }
    }
    /// <summary>
    /// Outcome 0, read together with levelUp0Prob just below. The pair is not linked in code, so
    /// each half must be set on its own.
    /// </summary>
    private string _md5_levelUp0 = "";
    private int _levelUp0;
    public int levelUp0
    {
        get
        {
            if (!_md5_levelUp0.Equals(MD5Ex.encrypt(_levelUp0))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
            return _levelUp0;
        }
        set
        {
            _levelUp0 = value;
            _md5_levelUp0 = MD5Ex.encrypt(_levelUp0);
        }
    }
    /// <summary>
    /// Probabilities are floats compared through their encrypted strings, so the stored value must
    /// be set through this setter before any read.
    /// </summary>
    private string _md5_levelUp0Prob = "";
    private float _levelUp0Prob;
    public float levelUp0Prob
    {
        get
        {
            if (!_md5_levelUp0Prob.Equals(MD5Ex.encrypt(_levelUp0Prob))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
            return _levelUp0Prob;
        }
        set
        {
            _levelUp0Prob = value;
            _md5_levelUp0Prob = MD5Ex.encrypt(_levelUp0Prob);
        }
    }
    /// <summary>
    /// Second outcome pair, which follows the same set-then-check rule as levelUp0.
    /// </summary>
    private string _md5_levelUp1 = "";
    private int _levelUp1;
    public int levelUp1
    {
        get
        {
            if (!_md5_levelUp1.Equals(MD5Ex.encrypt(_levelUp1))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
            return _levelUp1;
        }
        set
        {
            _levelUp1 = value;
            _md5_levelUp1 = MD5Ex.encrypt(_levelUp1);
        }
    }
    private string _md5_levelUp1Prob = "";
    private float _levelUp1Prob;
    public float levelUp1Prob
    {
        get
        {
            if (!_md5_levelUp1Prob.Equals(MD5Ex.encrypt(_levelUp1Prob))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
            return _levelUp1Prob;
        }
        set
        {
            _levelUp1Prob = value;
            _md5_levelUp1Prob = MD5Ex.encrypt(_levelUp1Prob);
        }
    }
    /// <summary>
    /// Third outcome pair, guarded the same way.
    /// </summary>
    private string _md5_levelUp2 = "";
    private int _levelUp2;
    public int levelUp2
    {
        get
        {
            if (!_md5_levelUp2.Equals(MD5Ex.encrypt(_levelUp2))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
            return _levelUp2;
        }
        set
        {
            _levelUp2 = value;
            _md5_levelUp2 = MD5Ex.encrypt(_levelUp2);
        }
    }
    private string _md5_levelUp2Prob = "";
    private float _levelUp2Prob;
    public float levelUp2Prob
    {
        get
        {
            if (!_md5_levelUp2Prob.Equals(MD5Ex.encrypt(_levelUp2Prob))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
            return _levelUp2Prob;
        }
        set
        {
            _levelUp2Prob = value;
            _md5_levelUp2Prob = MD5Ex.encrypt(_levelUp2Prob);
        }
    }
    /// <summary>
    /// Fourth and last outcome pair. levelUp3Prob below completes the set of four probabilities.
    /// </summary>
    private string _md5_levelUp3 = "";
    private int _levelUp3;
    public int levelUp3
    {
        get
        {
            if (!_md5_levelUp3.Equals(MD5Ex.encrypt(_levelUp3))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
            return _levelUp3;
        }
        set
        {
            _levelUp3 = value;
            _md5_levelUp3 = MD5Ex.encrypt(_levelUp3);
        }
    }
    private string _md5_levelUp3Prob = "";
    private float _levelUp3Prob;
    public float levelUp3Prob
    {
        get
        {
            if (!_md5_levelUp3Prob.Equals(MD5Ex.encrypt(_levelUp3Prob))) { throw new System.Exception("== memory is changed,内存被修改了 =="); }
            return _levelUp3Prob;
        }
        set
        {
            _levelUp3Prob = value;
            _md5_levelUp3Prob = MD5Ex.encrypt(_levelUp3Prob);
        }
    }
};
