/*
 * Runs the checkpoint's random buff offer. Each enable first hides every buff slot under
 * SuijiBuffList; during the special event period it then draws one tool per slot in
 * RefreshToolList, from GetGoodBuffTool or GetBadBuffTool. GetTools then pairs list entry i with
 * child i. The enable step also restores the NorMalXiong/WenDaXiong models and sets
 * EasyModeTrigger from the play mode and difficulty level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using Core.Kernel.Cipher;

public class CheckPointManager : MonoBehaviour
{
    [SerializeField]
    private GameObject Joker;

    [SerializeField]
    private GameObject SuijiBuffList;

    [SerializeField]
    private GameObject NorMalXiong;

    [SerializeField]
    private GameObject WenDaXiong;


    /// <summary>
    /// Percent chance that a draw is good: Random.Range(1, 101) yields 1 to 100, so a value of 30
    /// means results 1 to 30 pick a good tool.
    /// </summary>
    private int GetGoodGailv = 30;//获得Good道具的概率

    /// <summary>
    /// Rebuilt on each draw; GetTools reads it by child index, so it needs at least as many entries
    /// as SuijiBuffList has children.
    /// </summary>
    private List<SuijiBuffTool> _curToolList = new List<SuijiBuffTool>();

	[SerializeField]
	private GameObject EasyModeTrigger;
    //是否需要加载郁热
    bool NeedYuren
    {
        get
        {
            return GameGate.sharedInstance.isSpecialEventTime();
        }
    }
    GAMEPLAYMODE CurPlayMode
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetStartGameMode();
        }

    }
    public void Awake()
    {
        //隐藏文待兄
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.HideCheckPointWenDaXiong);
    }
    void Start()
    {
        // Joker's visibility is set only here, once on Start, not again on later enables.
        Joker.SetActive(NeedYuren);

        IniteCheckPointToolsModel();
    }

    void IniteCheckPointToolsModel()
    {
        NorMalXiong.SetActive(true);
        WenDaXiong.SetActive(false);
    }

    void OnEnable()
    {
        //初始化buff道具清理
        IniteBuffItem();
        if (NeedYuren)
        {
            //打乱随机池
            RefreshToolList();
            //就算显示随机奖励道具
            GetTools();
        }
        //还原木偶人模型
        IniteCheckPointToolsModel();

        // Enabled only for EASYTTRAVEL at difficulty level 12 and explicitly disabled otherwise,
        // so a previous enable's state never carries over.
        if (CurPlayMode == GAMEPLAYMODE.EASYTTRAVEL && currentLevel == 12)
        {
            EasyModeTrigger.SetActive(true);
        }
        else
        {
            EasyModeTrigger.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化BUFF道具选择
    /// </summary>
    void IniteBuffItem()
    {
        for (int i = 0; i < SuijiBuffList.transform.childCount; i++)
        {
            SuijiBuffList.transform.GetChild( i ).gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// 获取随机道具展示相关信息
    /// </summary>
    public void GetTools()
    {
        for (int i = 0; i < SuijiBuffList.transform.childCount; i++)
        {
            SuijiBuffItem item = SuijiBuffList.transform.GetChild( i ).GetComponent<SuijiBuffItem>();
            // Each child needs a SuijiBuffItem. CallBack is passed to every item, and calling it
            // hides all slots again.
            item.SetToolShow( _curToolList[i], CallBack );
            item.gameObject.SetActive(true);

        }
    }



    /// <summary>
    /// 刷新出道具（buff好坏，数量多少等信息）
    /// </summary>
    void RefreshToolList()
    {
        _curToolList = new List<SuijiBuffTool>();

        SuijiBuffTool tool = new SuijiBuffTool();
        int rInt = UnityEngine.Random.Range( 1, 11 );

        Hashtable hasList = new Hashtable();
        int AllListCount = 0;
        // Drawing continues until the count of distinct buff types equals the slot count. A draw
        // whose type is already taken is dropped even if its sign differs, so a good and a bad ATK
        // never both appear. Only six types exist across both tables, so SuijiBuffList must have
        // at most six children.
        while (hasList.Count < SuijiBuffList.transform.childCount)
        {
            if (UnityEngine.Random.Range( 1, 101 ) <= GetGoodGailv )
            {
                tool = GetGoodBuffTool();
            }
            else
            {
                tool = GetBadBuffTool();
            }

            if (!hasList.ContainsValue( tool.BuffType ))
            {
                hasList.Add( tool.BuffType, tool.BuffType );
                _curToolList.Add( tool );
            }

            AllListCount++;
        }
    }

    void CallBack()
    {
        IniteBuffItem();
    }

    int currentLevel
    {
        get
        {
            return Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GetDifficultLevel();
        }
    }

    /// <summary>
    /// 获得好的BUF道具
    /// </summary>
    SuijiBuffTool GetGoodBuffTool()
    {

        SuijiBuff curBuffType = SuijiBuff.YRCoin;
        SuijiBuffTool buffTool = new SuijiBuffTool();
        int AddCount = 1;
        // rInt is 0 to 99, so the bands give ATK 10%, YRCoin 10%, FenshuJiaCheng 20%, Score 30%
        // and Energy 30%.
        int rInt = UnityEngine.Random.Range( 0, 100 );
        if (rInt < 10)
        {
            curBuffType = SuijiBuff.ATK;
            AddCount = 1;
        }
        else if (rInt >= 10 && rInt < 20)
        {
            curBuffType = SuijiBuff.YRCoin;
            // Grows with difficulty: at level 3, a factor of 10 to 14 gives 30 to 42.
            AddCount = currentLevel * UnityEngine.Random.Range( 10, 15 );
        }
        else if (rInt >= 20 && rInt < 40)
        {
            curBuffType = SuijiBuff.FenshuJiaCheng;
            // Float Range includes both ends. With a multiple of 1.5 this is 150 times 0.1 to 0.3,
            // truncated to 15 to 45.
            AddCount = (int)( Player.sharedPlayer().ingamedatamanager.GetBasicScoreMultiple() * 100 * UnityEngine.Random.Range( 0.1f, 0.3f ) );
        }
        else if (rInt >= 40 && rInt < 70)
        {
            curBuffType = SuijiBuff.Score;
            // Between 10% and 30% of the current round score, truncated toward zero; a zero score
            // gives 0.
            AddCount = (int)( Player.sharedPlayer().ingamedatamanager.GetCurrentRoundScore() * UnityEngine.Random.Range( 0.1f, 0.3f ) );
        }
        else
        {
            curBuffType = SuijiBuff.Energy;
            // Yields 50 to 69, because the int upper bound is excluded.
            AddCount = UnityEngine.Random.Range( 50, 70 );
        }
        buffTool.BuffType = curBuffType;
        buffTool.AddCount = AddCount;
        return buffTool;
    }

    /// <summary>
    /// 获得坏的BUF
    /// </summary>
    SuijiBuffTool GetBadBuffTool()
    {
        SuijiBuff curBuffType = SuijiBuff.YRCoin;
        SuijiBuffTool buffTool = new SuijiBuffTool();
        int AddCount = -1;
        // Here the bands give ATK 10%, Blood 15%, FenshuJiaCheng 15%, Score 30% and Energy 30%.
        int rInt = UnityEngine.Random.Range( 0, 100 );
        if (rInt < 10)
        {
            curBuffType = SuijiBuff.ATK;
            // Int Range(-2, 0) yields -2 or -1.
            AddCount = UnityEngine.Random.Range( -2, 00 );
        }
        else if (rInt >= 10 && rInt < 25)
        {
            curBuffType = SuijiBuff.Blood;
            AddCount = UnityEngine.Random.Range( -2, 00 );
        }
        else if (rInt >= 25 && rInt < 40)
        {
            curBuffType = SuijiBuff.FenshuJiaCheng;
            // With a multiple of 1.5 this is 150 times -0.4 to -0.2, truncated toward zero to -60
            // to -30.
            AddCount = (int)( Player.sharedPlayer().ingamedatamanager.GetBasicScoreMultiple() * 100 * UnityEngine.Random.Range( -0.4f, -0.2f ) );
        }
        else if (rInt >= 40 && rInt < 70)
        {
            curBuffType = SuijiBuff.Score;
            AddCount = (int)( Player.sharedPlayer().ingamedatamanager.GetCurrentRoundScore() * UnityEngine.Random.Range( -0.3f, -0.1f ) );
        }
        else
        {
            curBuffType = SuijiBuff.Energy;
            AddCount = UnityEngine.Random.Range( -150, -70 );
        }

        buffTool.BuffType = curBuffType;
        buffTool.AddCount = AddCount;
        return buffTool;
    }


    /// <summary>
    /// Leaves NorMalXiong as it is; the next enable resets both models through
    /// IniteCheckPointToolsModel.
    /// </summary>
    void HideWenDaXiong()
    {
        WenDaXiong.SetActive(false);
    }
}



/// <summary>
/// Holds one drawn buff's type and amount, each stored with an MD5Ex digest computed in its setter.
/// Every read recomputes the digest and throws if it no longer matches, so values must be changed
/// only through the setters.
/// </summary>
public class SuijiBuffTool
{

    private SuijiBuff _BuffType;
    private int _AddCount;

    private string _md5_BuffType = "";
    private string _md5_AddCount = "";

    /// <summary>
    /// 道具类型
    /// </summary>
    public SuijiBuff BuffType
    {
        get
        {
            if (!this._md5_BuffType.Equals(MD5Ex.encrypt(this._BuffType)))
                throw new Exception("== memory is changed,内存被修改了 ==");
            return this._BuffType;
        }
        set
        {
            this._BuffType = value;
            this._md5_BuffType = MD5Ex.encrypt(this._BuffType);
        }
    }

    /// <summary>
    /// 加成个数
    /// </summary>
    public int AddCount
    {
        get
        {
            if (!this._md5_AddCount.Equals(MD5Ex.encrypt(this._AddCount)))
                throw new Exception("== memory is changed,内存被修改了 ==");
            return this._AddCount;
        }
        set
        {
            this._AddCount = value;
            this._md5_AddCount = MD5Ex.encrypt(this._AddCount);
        }
    }
}
