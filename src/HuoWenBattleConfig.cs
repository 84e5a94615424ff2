using BrireRel;
using UnityEngine;

public class HuoWenBattleConfig : SingleTon<HuoWenBattleConfig>
{
    private int _huoBattleAddShijianCishuKey;
    private int _huoBattleAddShijianCishu;
    private string _md5_huoBattleAddShijianCishu = "";
    public  int huoBattleAddShijianCishu
    {
        get
        {
#if !UNITY_EDITOR
            if (!_md5_huoBattleAddShijianCishu.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_huoBattleAddShijianCishu)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
#endif

            return _huoBattleAddShijianCishu ^ _huoBattleAddShijianCishuKey;
        }
        set
        {
            _huoBattleAddShijianCishuKey = Random.Range(0, 65535);
            this._huoBattleAddShijianCishu = value ^ _huoBattleAddShijianCishuKey;
            _md5_huoBattleAddShijianCishu = Core.Kernel.Cipher.MD5Ex.encrypt(this._huoBattleAddShijianCishu);
        }
    }
    
    
    
    
    private int _huoBattleAddTimesOneceKey;
    private int _huoBattleAddTimesOnece;
    private string _md5_huoBattleAddTimesOnece = "";
    public  int huoBattleAddShijianWhenRebirth
    {
        get
        {
#if !UNITY_EDITOR
            if (!_md5_huoBattleAddTimesOnece.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_huoBattleAddTimesOnece)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
#endif

            return _huoBattleAddTimesOnece ^ _huoBattleAddTimesOneceKey;
        }
        set
        {
            _huoBattleAddTimesOneceKey = Random.Range(0, 65535);
            this._huoBattleAddTimesOnece = value ^ _huoBattleAddTimesOneceKey;
            _md5_huoBattleAddTimesOnece = Core.Kernel.Cipher.MD5Ex.encrypt(this._huoBattleAddTimesOnece);
        }
    }
    
    
    
    private int _huoBattlePreToolAddTimesKey;
    private int _huoBattlePreToolAddTimes;
    private string _md5_huoBattlePreToolAddTimes = "";
    public  int huoBattlePreToolAddTimes
    {
        get
        {
#if !UNITY_EDITOR
            if (!_md5_huoBattlePreToolAddTimes.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_huoBattlePreToolAddTimes)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
#endif

            return _huoBattlePreToolAddTimes ^ _huoBattlePreToolAddTimesKey;
        }
        set
        {
            _huoBattlePreToolAddTimesKey = Random.Range(0, 65535);
            this._huoBattlePreToolAddTimes = value ^ _huoBattlePreToolAddTimesKey;
            _md5_huoBattlePreToolAddTimes = Core.Kernel.Cipher.MD5Ex.encrypt(this._huoBattlePreToolAddTimes);
        }
    }
    
    
    
    
    
    
    private int _BattleBaseLeftSecondsKey;
    private int _BattleBaseLeftSeconds;
    private string _md5_BattleBaseLeftSeconds = "";
    public  int HuoWenBattleBaseLeftSeconds
    {
        get
        {
#if !UNITY_EDITOR
            if (!_md5_BattleBaseLeftSeconds.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_BattleBaseLeftSeconds)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
#endif

            return _BattleBaseLeftSeconds ^ _BattleBaseLeftSecondsKey;
        }
        set
        {
            _BattleBaseLeftSecondsKey = Random.Range(0, 65535);
            this._BattleBaseLeftSeconds = value ^ _BattleBaseLeftSecondsKey;
            _md5_BattleBaseLeftSeconds = Core.Kernel.Cipher.MD5Ex.encrypt(this._BattleBaseLeftSeconds);
        }
    }
    
    
    
    public override void OnInitService()
    {
       
        huoBattleAddShijianCishu = 0;
        huoBattleAddShijianWhenRebirth = 0;
        huoBattlePreToolAddTimes = 0;
        HuoWenBattleBaseLeftSeconds = 0;
        InitConfig();    
        LoadHuoWenBase_Data();
    }
    
    
    
    
    
    void InitConfig()
    {
        
        string[] strField2 = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HuoDongBattleConfig", true).Split(new char[] { '\n' });
        string[] strField3;
        int ii = 0;
        for (int i = 1; i < strField2.Length; i++)
        {
            ii = 0;
            strField3 = strField2[i].Split(new char[] { '\t', ' ' });
            strField3 = strField3.DeleteBlank();
    
            huoBattleAddShijianCishu = int.Parse(strField3[ii++]);
            huoBattleAddShijianWhenRebirth = int.Parse(strField3[ii++]);
            huoBattlePreToolAddTimes = int.Parse(strField3[ii++]);
            HuoWenBattleBaseLeftSeconds = int.Parse(strField3[ii++]);
               
            
        }
    
        isLoadPeiZhi = true;
    }
    
    
    bool isLoadPeiZhi;
    
    
    public static readonly bool IsOpenDebug = false;
    
    //读取配置表
    
    public void LoadHuoWenBase_Data()
    {
        if (HuoWenBattelChekcpointDataList == null)
        {
            
            string[] lineStrings = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HuoDongCheckPointConfig", true).Split(new char[] { '\n' });
    
            HuoWenBattelChekcpointDataList = new System.Collections.Generic.Dictionary<int, HuoWenBattle_Data>();
            string[] filedStrings;
            HuoWenBattle_Data tempData;
            int index = -1;
            for (int i = 1; i < lineStrings.Length; i++)
            {
                filedStrings = lineStrings[i].Split(new char[] { '\t', ' ' });
                filedStrings = filedStrings.DeleteBlank();
                index = 0;
                
                
                /*等级差*/
                tempData = new HuoWenBattle_Data();
                tempData.LevelDiffcult = int.Parse(filedStrings[index++]);
                tempData.CheckpointHuowenBi = int.Parse(filedStrings[index++]);
                tempData.CheckpointAddTimes = int.Parse(filedStrings[index++]);
    
                HuoWenBattelChekcpointDataList.Add(tempData.LevelDiffcult, tempData);
                if (i==lineStrings.Length-1)
                {
                    MaxTravelDate = new HuoWenBattle_Data();
                    MaxTravelDate.LevelDiffcult = tempData.LevelDiffcult;
                    MaxTravelDate.CheckpointHuowenBi = tempData.CheckpointHuowenBi;
                    MaxTravelDate.CheckpointAddTimes = tempData.CheckpointAddTimes;
                }
            }
        }
        
    }
    
    private System.Collections.Generic.Dictionary<int, HuoWenBattle_Data> HuoWenBattelChekcpointDataList;
    
    
    //取数据方法
    public int GethuoBattleAddShijianCishu()
    {
        if (!isLoadPeiZhi)
        {
            Log("未加载配置表，宝贝");
            return 0;
        }
        return huoBattleAddShijianCishu;
    }
    
    
    public int GethuoBattleAddShijianWhenRebirth()
    {
        if (!isLoadPeiZhi)
        {
            Log("未加载配置表，宝贝");
            return 0;
        }
        return huoBattleAddShijianWhenRebirth;
    }
    
    
    public int GethuoBattlePreToolAddTimes()
    {
        if (!isLoadPeiZhi)
        {
            Log("未加载配置表，宝贝");
            return 0;
        }
        return huoBattlePreToolAddTimes;
    }
    
    public int GetHuoWenBattleBaseLeftSeconds()
    {
        if (!isLoadPeiZhi)
        {
            Log("未加载配置表，宝贝");
            return 0;
        }
        return HuoWenBattleBaseLeftSeconds;
    }
    
    HuoWenBattle_Data MaxTravelDate;
    public HuoWenBattle_Data GetHuoWenCurrentData(int CheckPointLevel)
    {
        if (HuoWenBattelChekcpointDataList!=null)
        {
            if (CheckPointLevel>= MaxTravelDate.LevelDiffcult)
            {
                return MaxTravelDate;
            }
            
            return HuoWenBattelChekcpointDataList[CheckPointLevel];
        }
        
        Log("没有加载配置表啊，宝贝");
        return null;
    }
    
    public static void Log(object message)
    {
        if (!IsOpenDebug)
        {
            return;
        }
        UnityEngine.Debug.Log("HuoWenBase_Data=====" + message);
    }
}
