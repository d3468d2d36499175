/*
 * Stores one-time flags in Unity PlayerPrefs as integers, writing 1 to set a flag and treating an
 * absent key as 0. Each save is written to disk right away, and role purchases use a separate key
 * per role id.
 */
using UnityEngine;


namespace BralaVio.FightCorpse.Common
{
	public class GamePrefsManager
	{		
		//每次进入游戏都会检查是否存储
		private const string OPEN_GAME_KEY = "OPEN_GAME_KEY";
		//购买角色
		private const string ROLE_KEY = "ROLE_KEY";
		//首次登陆
		private const string FIRST_LOGIN = "FIRST_LOGIN";
		//购买新手礼包
		private const string BUY_XINSHOU_LIBAO = "BUY_XINSHOU_LIBAO";
	
		public GamePrefsManager ()
		{
		}
		
		private static readonly GamePrefsManager _instance = new GamePrefsManager ();
		public static GamePrefsManager Instance {
			get { 
				return _instance; 
			}
		}
		
		//保存打开游戏
		public void SaveOpenGame ()
		{
			Save (OPEN_GAME_KEY, 1);	
		}

		//保存购买角色
		public void SaveBuyRole (int key)
		{
			// Appends the role id to the key, so role 3 is stored under ROLE_KEY3.
			Save (ROLE_KEY + key, 1);	
		}

		//首次登陆 保存
		public void SaveFirstLogin(){
			Save (FIRST_LOGIN, 1);	
		}

		//保存购买新手礼包
		public void SaveXinShou(){
			Save (BUY_XINSHOU_LIBAO, 1);	
		}

		/// <summary>
		/// True until SaveFirstLogin has stored 1.
		/// </summary>
		public bool isFirstLogin
		{ 
			get {
				return UnityEngine.PlayerPrefs.GetInt(FIRST_LOGIN,0) == 0;	
			}
		}
		
		//是否购买角色
		public bool isBuyRole(int key)
		{ 
			return UnityEngine.PlayerPrefs.GetInt(ROLE_KEY + key,0) != 0;	
		}

		
		/// <summary>
		/// True while the key is still unset, that is, before SaveOpenGame has run.
		/// </summary>
		public bool isOpenGame
		{ 
			get {
				return UnityEngine.PlayerPrefs.GetInt(OPEN_GAME_KEY,0) == 0;	
			}
		}
		
		public bool isBuyXinShou
		{ 
			get {
				return UnityEngine.PlayerPrefs.GetInt(BUY_XINSHOU_LIBAO,0) != 0;	
			}
		}
		
		
		/// <summary>
		/// PlayerPrefs.Save writes at once, so a flag is kept even if the app exits abruptly.
		/// </summary>
		private void Save (string key, int value)
		{
			PlayerPrefs.SetInt (key, value);	
			PlayerPrefs.Save ();
		}
	}
}
