using BrireRel;
using UnityEngine;

public class HuoWenBattleRuKouConfig : SingleTon<HuoWenBattleRuKouConfig>
{
    
    
    
    
    private int _MaxJoinTKey;
    private int _MaxJoinT;
    /// <summary>
    /// 新玩家，且主程序不包含这个玩法，则使用此参数
    /// 这个玩法，火文战斗,是否显示匹配多人模式界面的判定标准
    /// </summary>
    private string _md5_MaxJoinT = "";
    public  int MaxJoinT
    {
        get
        {
#if !UNITY_EDITOR
            if (!_md5_MaxJoinT.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_MaxJoinT)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
#endif

            return _MaxJoinT ^ _MaxJoinTKey;
        }
        set
        {
            _MaxJoinTKey = Random.Range(0, 65535);
            this._MaxJoinT = value ^ _MaxJoinTKey;
            _md5_MaxJoinT = Core.Kernel.Cipher.MD5Ex.encrypt(this._MaxJoinT);
        }
    }
    
    
    private int _MaxDoubleJoinTKey;
    private int _MaxDoubleJoinT;
    /// <summary>
    /// 新玩家，且主程序不包含这个玩法，则使用此参数，双倍火文，判定标准
    /// </summary>
    private string _md5_MaxDoubleJoinT = "";
    public  int MaxDoubleJoinT
    {
        get
        {
#if !UNITY_EDITOR
            if (!_md5_MaxDoubleJoinT.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_MaxDoubleJoinT)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
#endif

            return _MaxDoubleJoinT ^ _MaxDoubleJoinTKey;
        }
        set
        {
            _MaxDoubleJoinTKey = Random.Range(0, 65535);
            this._MaxDoubleJoinT = value ^ _MaxDoubleJoinTKey;
            _md5_MaxDoubleJoinT = Core.Kernel.Cipher.MD5Ex.encrypt(this._MaxDoubleJoinT);
        }
    }
    
    
    private int _NormalAddJTbyADKey;
    private int _NormalAddJTbyAD;
    /// <summary>
    /// 普通增加接单次数
    /// </summary>
    private string _md5_NormalAddJTbyAD = "";
    public  int NormalAddJTbyAD
    {
        get
        {
#if !UNITY_EDITOR
            if (!_md5_NormalAddJTbyAD.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_NormalAddJTbyAD)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
#endif

            return _NormalAddJTbyAD ^ _NormalAddJTbyADKey;
        }
        set
        {
            _NormalAddJTbyADKey = Random.Range(0, 65535);
            this._NormalAddJTbyAD = value ^ _NormalAddJTbyADKey;
            _md5_NormalAddJTbyAD = Core.Kernel.Cipher.MD5Ex.encrypt(this._NormalAddJTbyAD);
        }
    }
    
    
    private int _CCAddJTbyADKey;
    private int _CCAddJTbyAD;
    /// <summary>
    /// 补偿增加接单次数
    /// </summary>
    private string _md5_CCAddJTbyAD = "";
    public  int CCAddJTbyAD
    {
        get
        {
#if !UNITY_EDITOR
            if (!_md5_CCAddJTbyAD.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_CCAddJTbyAD)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
#endif

            return _CCAddJTbyAD ^ _CCAddJTbyADKey;
        }
        set
        {
            _CCAddJTbyADKey = Random.Range(0, 65535);
            this._CCAddJTbyAD = value ^ _CCAddJTbyADKey;
            _md5_CCAddJTbyAD = Core.Kernel.Cipher.MD5Ex.encrypt(this._CCAddJTbyAD);
        }
    }
    

    public override void OnInitService()
    {
        MaxJoinT = 0;
        MaxDoubleJoinT = 0;
        NormalAddJTbyAD = 0;
        CCAddJTbyAD = 0;
        
        InitConfig();
            
    }


    void InitConfig()
    {
        
        string[] strField2 = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HuoWenBattleRuKouConfig", true).Split(new char[] { '\n' });
        string[] strField3;
        int ii = 0;
        for (int i = 1; i < strField2.Length; i++)
        {
            ii = 0;
            strField3 = strField2[i].Split(new char[] { '\t', ' ' });
            strField3 = strField3.DeleteBlank();
    
            MaxJoinT = int.Parse(strField3[ii++]);
            MaxDoubleJoinT = int.Parse(strField3[ii++]);
            NormalAddJTbyAD = int.Parse(strField3[ii++]);
            CCAddJTbyAD = int.Parse(strField3[ii++]);
     
        }
    }
    
    
    
    public int GetMaxDoubleJoinT()
    {
        return MaxDoubleJoinT;
    }
    
    
    public int GetMaxJoinTNoDouble()
    {
        return MaxJoinT;
    }
    

    public int GetCCAddJTbyAD()
    {
        return CCAddJTbyAD;
    }
    
    
    public int GetNormalAddJTbyAD()
    {
        return NormalAddJTbyAD;
    }

}
