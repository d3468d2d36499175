/*
 * Protobuf record pairing a property id with its names and value type.
 */
using UnityEngine;
using ProtoBuf;

namespace BrateLix.Scene.VO.BackPack
{
	[ProtoContract]
	public class EquipPropertyVo{
		[ProtoMember(1)]
		public int Id;
		[ProtoMember(2)]
		public string Name=string.Empty;
		[ProtoMember(3)]
		public string CNName=string.Empty;
		[ProtoMember(4)]
		public int valueType;
	}
}
