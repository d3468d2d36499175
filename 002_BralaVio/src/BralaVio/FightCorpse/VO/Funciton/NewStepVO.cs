/*
 * Protobuf record for one tutorial step, loaded into NewStepManager's table by step key and handed
 * whole to NewStepWindow when the step opens; members 1 to 13 come from the data file.
 */
using ProtoBuf;

namespace BralaVio.FightCorpse.VO.Funciton
{
    [ProtoContract]
    public class NewStepVO
    {
        [ProtoMember(1)]
        public string key = string.Empty;
        [ProtoMember(2)]
        public string message = string.Empty;
        [ProtoMember(3)]
        public int handside;
        [ProtoMember(4)]
        public string keyObject = string.Empty;
        [ProtoMember(5)]
        public string goPosition;
        [ProtoMember(6)]
        public int arrowRotation;
        [ProtoMember(7)]
        public string arrowPosition;
        [ProtoMember(8)]
        public string clickszie; //点击交互区域大小
        [ProtoMember (9)]
        public int avatarpos;  //avatar显示在左(0)右边(1)
        [ProtoMember(10)]
        public string messagepos;  //message相对avatar显示在左(0)右边(1)  
        [ProtoMember (11)]
        public int clickfunction; //点击跳转
        [ProtoMember (12)]
        public int updatestep;
        [ProtoMember (13)]
        public int mask;


        
        /// <summary>
        /// Not serialized, so each loaded step starts at 0 (pending); UpdateNewStep sets 1, and any
        /// nonzero value blocks showing.
        /// </summary>
        public int status;


    }
}
