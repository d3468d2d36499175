/*
 * Protobuf record for one function's unlock rule, read into OpenFunctionManager's table; members 1
 * to 6 come from the data file, while isOpen is runtime state set from the role level.
 */
using ProtoBuf;
using UnityEngine;
using BrateLix.Scene.VO;

namespace BralaVio.FightCorpse.VO.Funciton
{
    [ProtoContract]
    public class FuncitonLockVO
    {
        
        [ProtoMember(1)]
        public int id;//唯一标示

        [ProtoMember(2)]
        public string name; //名称
     
        [ProtoMember(3)]
        public int order; //图标上的排行

        [ProtoMember(4)]
        public int level; //等级开放级数
  
        [ProtoMember(5)]
        public string icon; //按钮icon

        [ProtoMember(6)]
        public int showeffect; //1.显示参数开放（章节）



        public bool isOpen = false; //是否开放
      
    }
}
