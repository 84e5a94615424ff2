/*
 * Reads two downloaded text tables into lookup dictionaries for monster waves. MagicMonsterData
 * gives, for each level and wave, the monsters of each group plus the last group number seen;
 * MagicPointData gives spawn points grouped by level, then wave. InitMagicMonsterInfo must run
 * before the getters, which hand back the dictionaries themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections;
using System.Globalization;

public class MagicMonsterInfoServiceImpl:MagicMonsterInfoService
{
    //key:第几关 第几波，value:这一波出的魔物列表
    IDictionary<string,List<MagicMonsterInfo>> magicMonsterChildDic;
    //key:第几关 第几波，value:这一波的随机方式
    IDictionary<string, string> magicMonsterChildRandomDic;
    //key:第几关,value:key为第几波、value为出怪点位列表
    IDictionary<string, IDictionary<string, List<Vector3>>> magicMontserPointDic;
    

    public void InitMagicMonsterInfo()
    {
        string str = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("MagicMonsterData", true);
		var lineArr = str.Split('\n');
        magicMonsterChildDic = new Dictionary<string, List<MagicMonsterInfo>>();
        magicMonsterChildRandomDic = new Dictionary<string, string>();
        magicMontserPointDic = new Dictionary<string, IDictionary<string, List<Vector3>>>();
        for (int i = 0; i < lineArr.Length; i++)
		{
            // Blank lines are skipped and reading continues, unlike the fee table loader, which
            // stops at the first blank row.
            if (lineArr[i].Trim().Length == 0)
                continue;
			//有一个空格就分割
            string[] ss = DeleteStringBlank.DeleteBlank(lineArr[i].Split('\t', ' '));

            //关卡数
            String lv = ss[0];
            //波数
            String wave = ss[1];
            //出怪的组号
            String group = ss[2];
            // After DeleteBlank, columns are read by position, so a row left with fewer than seven
            // throws IndexOutOfRangeException.
            String callType = ss[3];
            //敌人的类型
            String enermyType = ss[4];
            //偏移的坐标
            String offSetZ = ss[5];
            //偏移的坐标
            String offSetX = ss[6];

            // For level "3", wave "2", group "1" the keys are "3_2_random" and "3_2_1"; rows with
            // the same level, wave and group share one list.
            string key_random = lv + "_" + wave + "_random";
            string key = lv + "_" + wave + "_" + group;

            // The random entry ends up holding the group column of the last row read for that
            // level and wave.
            if (magicMonsterChildRandomDic.ContainsKey(key_random))
            {
                magicMonsterChildRandomDic[key_random] = group;
            }
            else
            {
                magicMonsterChildRandomDic.Add(key_random,group);
            }


            MagicMonsterInfo magicMonsterInfo = new MagicMonsterInfo();
            magicMonsterInfo.callType = callType;
            magicMonsterInfo.enermyType = enermyType;
            magicMonsterInfo.offSetZ = offSetZ;
            magicMonsterInfo.offSetX = offSetX;
            //根据关卡id+波次出不同的怪物
            List<MagicMonsterInfo> infos;
            // A key's list is created on its first row, and later rows append to it in file order.
            if (!magicMonsterChildDic.TryGetValue(key, out infos))
            {
                infos = new List<MagicMonsterInfo>();
                magicMonsterChildDic.Add(key, infos);
            }
            infos.Add(magicMonsterInfo);

        }


        str = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("MagicPointData", true);
        lineArr = str.Split('\n');
        for (int i = 0; i < lineArr.Length; i++)
        {
            if (lineArr[i].Trim().Length == 0)
                continue;
            //有一个空格就分割
            string[] ss = DeleteStringBlank.DeleteBlank(lineArr[i].Split('\t', ' '));
            //关卡数
            String lv = ss[0];
            String x = ss[1];
            String y = ss[2];
            String z = ss[3];
            //波数
            String wave = ss[4];
            // The en-US culture fixes '.' as the decimal mark, so "1.5" parses as 1.5 whatever the
            // device's own culture; a new CultureInfo is built for each coordinate.
            Vector3 point = new Vector3(float.Parse(x,new CultureInfo("en-US")), float.Parse(y, new CultureInfo("en-US")), float.Parse(z, new CultureInfo("en-US")));
            IDictionary<string,List<Vector3>> infos;
            // Two levels of lookup, level and then wave, with the points kept in file order.
            if (!magicMontserPointDic.TryGetValue(lv, out infos))
            {
                infos = new Dictionary<string, List<Vector3>>();
                magicMontserPointDic.Add(lv, infos);
            }

            List<Vector3> points;
            if(!infos.TryGetValue(wave, out points))
            {
                points = new List<Vector3>();
                infos.Add(wave,points);
            }
            points.Add(point);

        }


    }


    //第几关第几波出的怪
    public IDictionary<string, List<MagicMonsterInfo>> GetMagicChildDic()
    {
        // Returns the internal dictionary, so changes made by a caller show up here; it is null
        // before InitMagicMonsterInfo, and a later init builds new dictionaries, leaving earlier
        // references on the old data.
        return magicMonsterChildDic;
    }
    //获取这一波出怪方式是随机生成还是一次性出怪
    public IDictionary<string, string> GetMagicMonsterChildRandomDic()
    {
        return magicMonsterChildRandomDic;
    }

    public IDictionary<string, IDictionary<string, List<Vector3>>> GetMagicMontserPointDic()
    {
        return magicMontserPointDic;
    }


}
