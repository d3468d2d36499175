using UnityEngine;

namespace BrateLix.Scene.VO.BackPack
{
	/// <summary>
	/// Filter values for an item search. parentID uses the same 1 to 3 split as GoodsInfo.type.
	/// </summary>
	public class GoodsSearchData  {

		//物品名
		public string name;
		//物品父类型 1,  武器  2，服装 3，配饰
		public int parentID;
		//物品子类型  14,15  倜傥 巫灵 16,17豪侠  18，19 射击  20，21 军装
		public int subTypeID;
		
		//物品职业
		public int career;
		
		//物品等级
		public int level;
		
		//物品品质
		public int color;

	}
}
