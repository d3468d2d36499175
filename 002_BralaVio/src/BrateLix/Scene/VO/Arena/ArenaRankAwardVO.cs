/*
 * Holds one rank entry and its award, both as strings.
 */
using UnityEngine;

namespace BrateLix.Scene.VO.Arena
{
	public class ArenaRankAwardVO
	{
		public string rank;//排名
		public string award;//奖励
	}
}
