using System.Collections.Generic;
using ProtoBuf;
using BrateLix.LocalData;
using BrateLix.Scene.VO.Fight;

namespace BralaVio.FightCorpse.Common
{
/// <summary>
/// 武器类型和动作、特效的对应
/// </summary>
public class Type2SkillIdManager
{
    private Dictionary<int, WeaponTypeVO> _typeDic;

    private static Type2SkillIdManager _instance;

    /// <summary>
    /// InitData must run before any lookup, since _typeDic starts null and every getter reads it.
    /// </summary>
    public void InitData()
    {
        using (var file = LocalDataManager.Instance.LoadProtoBufFile("weapon2skill.txt"))
        {
            _typeDic = Serializer.Deserialize<Dictionary<int, WeaponTypeVO>>(file);
            file.Close();
            file.Dispose();
        }
    }



    public static Type2SkillIdManager Instance
    {
        get
        {
            // The instance is created on first access to Instance and reused afterwards.
            if (_instance == null)
            {
                _instance = new Type2SkillIdManager();
            }

            return _instance;
        }
    }

    public WeaponTypeVO GetVOByType(int type)
    {
        // Each getter checks ContainsKey before indexing, so an unknown type never throws; the
        // fallbacks are null, 0, an empty string and 0 for power.
        if (_typeDic.ContainsKey(type)) 
        {
            return _typeDic[type];
        }

        return null;
    }

    public int GetSkillIdByType(int type)
    {
        if (_typeDic.ContainsKey(type))
        {
            return _typeDic[type].skillid;
        }
        return 0;
    }

    public string GetControllerByType(int type)
    {
        if (_typeDic.ContainsKey(type))
        {
            return _typeDic[type].controller;
        }
        return string.Empty;
    }

    public string GetEffectByType(int type)
    {
        if (_typeDic.ContainsKey(type))
        {
            // The effect name comes from the record's chargedid field.
            return _typeDic[type].chargedid;
        }
        return string.Empty;
    }

    public float GetPowerByType(int type)
    {
        if (_typeDic.ContainsKey(type))
        {
            return _typeDic[type].power;
        }
        return 0;
    }

}
}
