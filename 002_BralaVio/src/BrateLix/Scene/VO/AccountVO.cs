/*
 * Plain record of an account's nickname, ids and key.
 */
using UnityEngine;

namespace BrateLix.Scene.VO
{
	public class AccountVo
	{
		public string nickName;
		public int accId;  //玩家ID
		public int serverSn; //服务器id
		public string accountkey;//冗余字段
		public AccountVo ()
		{
		}
	}
	
}
