/*
 * Protobuf record for one kind of goods, read from serialized data through the tagged fields, with
 * helpers for its icon, parts, color name and equipment check.
 */
using ProtoBuf;
using System.Collections.Generic;
using BralaVio.FightCorpse.VO.Goods;
using BrateLix.Resources;
using UnityEngine;
namespace BrateLix.Scene.VO.BackPack
{
    [ProtoContract]
    public class GoodsBasic
    {
		/// <summary>
		/// The tag numbers have gaps; tags define the wire format, so existing numbers must not be
		/// changed or reused.
		/// </summary>
		[ProtoMember(1)]
		public int goods_id;
		[ProtoMember(2)]
		public string goods_name = string.Empty;
		[ProtoMember(3)]
		public int type;
		[ProtoMember(4)]
		public int subtype;
		[ProtoMember(5)]
		public string icon = string.Empty;
		[ProtoMember(6)]
		public int useLevel;
		[ProtoMember(7)]
		public string modelId = string.Empty;
		[ProtoMember(8)]
		public string texture = string.Empty;
		[ProtoMember(9)]
		public string initParts = string.Empty;
		[ProtoMember(17)]
		public int career;
		[ProtoMember(18)]
		public int color;
		[ProtoMember(19)]
		public int baseAttack;
		[ProtoMember(21)]
		public int baseRate;
		[ProtoMember(22)]
		public int baseClip;
		[ProtoMember(23)]
		public int baseDef;
		[ProtoMember(24)]
		public int baseHP;
		[ProtoMember(25)]
		public int reloadSpeed;
		[ProtoMember(26)]
		public int reloadMinSpeed;
		[ProtoMember(28)]
		public string intro = string.Empty;
		[ProtoMember(29)]
		public int trade;
		[ProtoMember(30)]
		public int sell;
		[ProtoMember(31)]
		public int sell_price;
		[ProtoMember(32)]
		public int isdrop;
		[ProtoMember(33)]
		public int price_type;
		[ProtoMember(34)]
		public int price;
		[ProtoMember(35)]
		public int sex;
		[ProtoMember(36)]
		public int level;
		[ProtoMember(37)]
		public int forza;
		[ProtoMember(38)]
		public int agile;
		[ProtoMember(39)]
		public int wit;
		[ProtoMember(40)]
		public int attrition;
		[ProtoMember(41)]
		public int suitId;
		[ProtoMember(42)]
		public int maxHole;
		[ProtoMember(43)]
		public int maxStren;
		[ProtoMember(44)]
		public int maxQuality;
		[ProtoMember(45)]
		public int maxOverlap;
		[ProtoMember(46)]
		public List<PartVO> parts;
		[ProtoMember(47)]
		public int sellLPrice;
		[ProtoMember(48)]
		public int sellHPrice;
		[ProtoMember(49)]
		public int baseDodge;
		[ProtoMember(50)]
		public int baseDex;
		[ProtoMember(51)]
		public int baseTenacity;
		[ProtoMember(52)]
		public int baseSpeed;
		[ProtoMember(53)]
		public int crit;
		[ProtoMember(54)]
		public int crit_hurt;
		[ProtoMember(58)]
		public int power;
		[ProtoMember(59)]
		public int handAtt;
		[ProtoMember(60)]
		public int tired;
		[ProtoMember(61)]
		public int penetration;
		[ProtoMember(62)]
		public int energy;
		[ProtoMember(63)]
		public int PolishProNum;
		[ProtoMember(64)]
		public int BKBullet;
		[ProtoMember(65)]
		public int WS_S_Time;
		[ProtoMember(66)]
		public int WS_N_Time;
		[ProtoMember(67)]
		public float range;
		[ProtoMember(68)]
		public int maxHp;
		[ProtoMember(69)]
		public int maxDef;
		[ProtoMember(70)]
		public int maxHit;
		[ProtoMember(71)]
		public int maxDodge;
		[ProtoMember(72)]
		public int maxCrit;
		[ProtoMember(73)]
		public int maxTen;
		[ProtoMember(74)]
		public int maxAttack;
		
		/// <summary>
		/// These three fields have no ProtoMember tag, so deserialization leaves them at their
		/// defaults.
		/// </summary>
		public int bind;
		public int step;
		public string other_data = string.Empty;
		
		public Texture goodsIcon()
		{
			return ResourcesManager.Instance.LoadGoodsIcon(icon);
		}
		
		/// <summary>
		/// Linear search of parts by goods_id; null when parts is null or nothing matches.
		/// </summary>
		public PartVO GetPartById(int partId)
		{
			if(parts != null)
			{
				foreach (PartVO item in parts)
				{
					if (partId == item.goods_id)
					{
						return item;
					}
				}
			}
			return null;
		}
		
		public string quality
		{
			get
			{
				// Color codes 1 to 5 map to fixed names; any other code gives an empty string.
				switch (this.color)
				{
					case 1:
						return "白色";
					case 2:
						return "绿色";
					case 3:
						return "蓝色";
					case 4:
						return "紫色";
					case 5:
						return "橙色";
					default:
						return string.Empty;
				}
			}
		}
		
		/// <summary>
		/// 是否装备
		/// </summary>
		public bool isEquip()
		{
			// True only for type codes 1, 2, 3, 6, 7 and 8.
			if (type == 1 || type == 2 || type == 3 || type == 6 || type == 7 || type == 8)
			{
				return true;
			}
			return false;
		}
    }
}
