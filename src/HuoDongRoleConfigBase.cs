/*
 * Extends ShanZhiRoleInfoData with MeiMaoIndex, DuiHuaName and weapon, and can fill all of them
 * from a downloaded text table split on tabs and spaces.
 */
using BrireRel;
using UnityEngine;

public class HuoDongRoleConfigBase : ShanZhiRoleInfoData
{
    public int MeiMaoIndex;

    public string DuiHuaName;

    public int weapon = -1;
    
    public HuoDongRoleConfigBase(){}

    protected HuoDongRoleConfigBase(string txtName)
    {
        
        string[] strField1 = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(txtName, true).Split(new char[] { '\n' });
        
        if (strField1.Length > 2)
        {
            Debug.LogError("角色配置应该只有1行标题和1行内容，不会出现第3行的");
        }
        
        // 分割内容行
        string[] strField = strField1[1].Split(new char[] { '\t',' ' });
        // 使用删除空白字符串
        strField = strField.DeleteBlank();
        
        // Thirteen columns are read in fixed order, hair through DuiHuaName; a shorter row throws
        // partway, leaving later fields unset.
        int ii = 0;
        
        hair = strField[ii++];
        equipment_0 = strField[ii++];
        equipment_1 = strField[ii++];
        equipment_2 = strField[ii++];
        equipment_3 = strField[ii++];
        weapon = IntTool.Parse(strField[ii++]);
        skin = strField[ii++];
        mouth = strField[ii++];
        eyes = strField[ii++];
        eyes2 = strField[ii++];
        yanying = strField[ii++];
        
        MeiMaoIndex = IntTool.Parse(strField[ii++]);
        DuiHuaName = strField[ii++];
    }
}
