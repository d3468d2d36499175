/*
 * Plain record of a training item's id, hours, experience, times and status.
 */
using UnityEngine;

namespace BrateLix.Scene.VO.BackPack{
	public class TrainGoodsVO{
		public int id;
		public int hour;
		public int exp;
		public int begin_time;
		public int expire_time;
		public int status;
		
	}
}
