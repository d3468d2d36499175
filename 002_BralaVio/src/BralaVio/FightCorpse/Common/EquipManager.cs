/*
 * Loads equipment, upgrade, drop, material, player-level and VIP configuration tables from
 * protobuf data files into in-memory dictionaries, then serves them through key lookups that
 * return null (or 0 for the unload cost) when a key is absent. InitData must run once before any
 * lookup or GetQualityName, because several tables and the quality-name array stay null until
 * then. The Reset methods later reload single tables in place. It also builds EquipVO objects from
 * inventory GoodsInfo records supplied by GoodsListManage, and sorts numeric type codes into
 * weapon or equipment.
 */
using BrateLix.Scene.VO.BackPack;
using BralaVio.FightCorpse.VO.Equip;
using System;
using BrateLix.Scene.BackPack;
using System.Collections.Generic;
using BrateLix.Scene.Characters;
using System.IO;
using ProtoBuf;
using BrateLix.LocalData;
using BralaVio.FightCorpse.VO;
using BralaVio.FightCorpse.VO.Player;
using BralaVio.FightCorpse.VO.Material;
using BralaVio.FightCorpse.VO.Role;


namespace BralaVio.FightCorpse.Common
{
	/// <summary>
	/// Used as one shared object through Instance; the implicit public constructor would give a
	/// separate copy whose tables are never loaded unless InitData is called on it too.
	/// </summary>
	public class EquipManager
	{
		public static int MAX_STRAN_LEVEL = 100;
		private string[] qualityNameList;
		/// <summary>
		/// Scratch storage, overwritten on every read of weaponType.
		/// </summary>
		private GoodsBasic _basic = null;
		/// <summary>
		/// Created by InitData and shared: GetEquipList and GetWeaponList both return this same
		/// list object, so a later call changes a list a caller already holds.
		/// </summary>
		private List<EquipVO> _equipList;
		
		//key 是 equipType,  value 是升级所有等级级别的对象
		private Dictionary<int, List<EquipLevelVO> > _dictLvl = null;
		/// <summary>
		/// These tables start null and are set only by InitData or a Reset method, so looking one
		/// up earlier throws NullReferenceException.
		/// </summary>
		private Dictionary<string , StrengthVO> _dictStrengthVO = null;
		private Dictionary<string , StrengthStarVO> _dictStrgStar = null;
		/// <summary>
		/// Tables given empty dictionaries here are still replaced wholesale by InitData; the
		/// initial instances matter only if a lookup runs before loading.
		/// </summary>
		private Dictionary<int , EquipHoleVO> _dictweaponHole = new Dictionary<int, EquipHoleVO>();
		private Dictionary<string , EquipTrainVO> _dictTrain = null;
		private Dictionary<int , WeaponPartUnloadVO> _dictweaponUnloadCost = new Dictionary<int, WeaponPartUnloadVO>();
		private Dictionary<string , EquipPolishVO> _dictpolish = null;
		private Dictionary<string , EquipPolishStarVO> _dictpolishStar = null;
		private Dictionary<int , UpPowerAndLevelVO> _dictUpPowerAndLevelVO = new Dictionary<int, UpPowerAndLevelVO>();
		private Dictionary<int, MaxAttributeVO> _dictMaxAttributeVO = new Dictionary<int, MaxAttributeVO>();
		private Dictionary<int, WeaponAndExpVO> _dictWeaponAndExpVO = new Dictionary<int, WeaponAndExpVO>();
		private Dictionary<int, MaterialComposeVO> _dictMaterialComposeVO = new Dictionary<int, MaterialComposeVO>();
		private List<MaterialComposeListVO> _materialComposeList = new List<MaterialComposeListVO>();
		private Dictionary<string, EquiStarVO> _dictEquiStarVO = new Dictionary<string, EquiStarVO>();
		private Dictionary<string, EquipUpStarProVO> _dictEquipUpStarProVO = new Dictionary<string, EquipUpStarProVO>();
		private Dictionary<int, PlayerLevelVO> _dictPlayerLevelVO = new Dictionary<int, PlayerLevelVO>();
		private Dictionary<int, VIPVO> _dictVIPVO = new Dictionary<int, VIPVO>();
		private Dictionary<int, MPlayerLevelAndExp> playerLevelAndExpDic;
		
		private Dictionary<string ,DropEquipConfigVO> dropEquipConfigVODict = new Dictionary<string, DropEquipConfigVO>();
		
		private Dictionary<string, DropEquipProValueVO> dropEquipProValueVODict = new Dictionary<string, DropEquipProValueVO>();
		
		private Dictionary<string, EquipPolishPropertiesVO> polishPropertiesVOdict  = new Dictionary<string, EquipPolishPropertiesVO>();
		
		private Dictionary<string ,DeComposeEquipVO> deComposeEquipVOdict = new Dictionary<string, DeComposeEquipVO>();
		

		private static EquipManager _instance = null;

		/// <summary>
		/// Created on first access; every later access returns the same object with whatever tables
		/// it has loaded.
		/// </summary>
		public static EquipManager Instance {
						get {
								if (_instance == null) {
										_instance = new EquipManager();
								}
								return _instance;
						}
				}
		
		/// <summary>
		/// Like the other lookups, checks ContainsKey first so a missing key returns null instead
		/// of throwing KeyNotFoundException; a null key still throws ArgumentNullException from the
		/// dictionary.
		/// </summary>
		public DropEquipConfigVO  GetDropEquipConfigVO(string key)
		{
			if(dropEquipConfigVODict.ContainsKey(key))
			{
				return dropEquipConfigVODict[key];
			}
			return null;
		}
		
		public DropEquipProValueVO GetDropEquipProValueVO(string key)
		{
			if(dropEquipProValueVODict.ContainsKey(key))
			{
				return dropEquipProValueVODict[key];
			}
			return null;
		}

		/// <summary>
		/// Reads each table through LocalDataManager and replaces the matching field with the
		/// deserialized collection, in the order written. If any load throws, the method stops
		/// there and the later tables keep their previous values. It also starts a new empty
		/// _equipList, so any list returned earlier by GetEquipList or GetWeaponList is no longer
		/// the shared one.
		/// </summary>
		public void InitData ()
		{
			_equipList = new List<EquipVO >();

			// The using block disposes the stream even if deserialization throws.
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("deComposeequip.txt"))
			{
				deComposeEquipVOdict = Serializer.Deserialize<Dictionary<string ,DeComposeEquipVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}
			
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("polishProperties.txt"))
			{
				polishPropertiesVOdict = Serializer.Deserialize<Dictionary<string ,EquipPolishPropertiesVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}
			
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("palyerlevelexp.txt"))
			{
				playerLevelAndExpDic = Serializer.Deserialize<Dictionary<int ,MPlayerLevelAndExp>>(fs);
				fs.Close ();
				fs.Dispose ();	
			}
			
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("drop_equip_config.txt"))
			{
				dropEquipConfigVODict = Serializer.Deserialize<Dictionary<string ,DropEquipConfigVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}
			
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("drop_equip_pro_value.txt"))
			{
				dropEquipProValueVODict=Serializer.Deserialize<Dictionary<string ,DropEquipProValueVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}
			
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("equipUpgrade.txt"))
			{
				_dictLvl = Serializer.Deserialize<Dictionary<int , List<EquipLevelVO>>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("equipStrength.txt"))
			{
				_dictStrengthVO = Serializer.Deserialize<Dictionary<string , StrengthVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("equipStrengthStar.txt"))
			{
				_dictStrgStar = Serializer.Deserialize<Dictionary<string , StrengthStarVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("EquipTrain.txt"))
			{
				_dictTrain = Serializer.Deserialize<Dictionary<string , EquipTrainVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("EquipPolish.txt"))
			{
				_dictpolish = Serializer.Deserialize<Dictionary<string , EquipPolishVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("EquipPolishStar.txt"))
			{
				_dictpolishStar = Serializer.Deserialize<Dictionary<string , EquipPolishStarVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("weaponhole.txt"))
			{
				_dictweaponHole = Serializer.Deserialize<Dictionary<int , EquipHoleVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("weaponpartunload.txt"))
			{
				_dictweaponUnloadCost = Serializer.Deserialize<Dictionary<int , WeaponPartUnloadVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("uppowerandlevel.txt"))
			{
				_dictUpPowerAndLevelVO = Serializer.Deserialize<Dictionary<int , UpPowerAndLevelVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("maxattribute.txt"))
			{
				_dictMaxAttributeVO = Serializer.Deserialize<Dictionary<int, MaxAttributeVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("weaponandexp.txt"))
			{
				_dictWeaponAndExpVO = Serializer.Deserialize<Dictionary<int, WeaponAndExpVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("materialcompose.txt"))
			{
				_dictMaterialComposeVO = Serializer.Deserialize<Dictionary<int, MaterialComposeVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("materialComposeList.txt"))
			{
				// Unlike the other tables this one is a list, exposed as-is through the
				// MaterialComposeListVO property.
				_materialComposeList = Serializer.Deserialize<List<MaterialComposeListVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}
			
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("EquipAndStar.txt"))
			{
				_dictEquiStarVO = Serializer.Deserialize<Dictionary<string, EquiStarVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("EquipUpStarPro.txt"))
			{
				_dictEquipUpStarProVO = Serializer.Deserialize<Dictionary<string, EquipUpStarProVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}	
			
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("PlayerLevelAndExp.txt"))
			{
				_dictPlayerLevelVO = Serializer.Deserialize<Dictionary<int, PlayerLevelVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}	

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("vip.txt"))
			{
				_dictVIPVO = Serializer.Deserialize<Dictionary<int, VIPVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}	
			
			{
				// Quality names come from one localized comma-separated string; GetQualityName
				// indexes the resulting array by quality minus one.
				string qualityNames = LanguageManager.Instance.GetValueByKey("QUALITY_NAME");
				qualityNameList = qualityNames.Split(',');
			}
		}

		public VIPVO GetVIPVO(int level)
		{
			if(_dictVIPVO.ContainsKey(level)){
				return _dictVIPVO[level];
			}
			return null;		
		}
		public DeComposeEquipVO GetDeComposeEquipVO(string key)
		{
			if(deComposeEquipVOdict.ContainsKey(key))
			{
				return deComposeEquipVOdict[key];
			}
			return null;		
		}
		public EquipPolishPropertiesVO GetEquipPolishPropertiesVO(string key)
		{
			if(polishPropertiesVOdict.ContainsKey(key))
			{
				return polishPropertiesVOdict[key];
			}
			return null;		
		}
		
		/// <summary>
		/// Reads playerLevelAndExpDic, loaded from a different file than _dictPlayerLevelVO, which
		/// GetPlayerLevelVO uses.
		/// </summary>
		public MPlayerLevelAndExp GetMPlayerLevelAndExp(int level)
		{
			if(playerLevelAndExpDic.ContainsKey(level))
				return playerLevelAndExpDic[level];
			return null;
		}
		
		public EquiStarVO GetEquiStarVO(string key)
		{
			if(_dictEquiStarVO.ContainsKey(key)){
				return _dictEquiStarVO[key];
			}
			return null;		
		}

		public PlayerLevelVO GetPlayerLevelVO(int level)
		{
			if(_dictPlayerLevelVO.ContainsKey(level)){
				return _dictPlayerLevelVO[level];
			}
			return null;		
		}

		public EquipUpStarProVO GetEquipUpStarProVO(string key)
		{
			if(_dictEquipUpStarProVO.ContainsKey(key)){
				return _dictEquipUpStarProVO[key];
			}
			return null;		
		}

		public WeaponAndExpVO GetWeaponAndExpVO(int level)
		{
			if(_dictWeaponAndExpVO.ContainsKey(level)){
				return _dictWeaponAndExpVO[level];
			}
			return null;		
		}	


		public MaterialComposeVO GetMaterialComposeVO(int goods_id)
		{
			if(_dictMaterialComposeVO.ContainsKey(goods_id)){
				return _dictMaterialComposeVO[goods_id];
			}
			return null;		
		}
		
		/// <summary>
		/// Returns the loaded list itself, so a change made by one caller is seen by every other
		/// user.
		/// </summary>
		public List<MaterialComposeListVO> MaterialComposeListVO{
			get{
				return   _materialComposeList;
			}
		}

		public UpPowerAndLevelVO GetUpPowerAndLevelVO(int level)
		{
			if(_dictUpPowerAndLevelVO.ContainsKey(level)){
				return _dictUpPowerAndLevelVO[level];
			}
			return null;		
		}

		public MaxAttributeVO GetMaxAttributeVO(int level)
		{
			if(_dictMaxAttributeVO.ContainsKey(level)){
				return _dictMaxAttributeVO[level];
			}
			return null;		
		}

		/// <summary>
		/// Returns the gold field of the entry for this star value, or 0 when no entry exists, so
		/// an unconfigured star costs nothing.
		/// </summary>
		public int GetWeaponUnloadCost(int star)
		{
			if(_dictweaponUnloadCost.ContainsKey(star)){
				return _dictweaponUnloadCost[star].gold;
			}
			return 0;		
		}

		public EquipHoleVO GetEquipHoleVO(int holeNum)
		{
			if(_dictweaponHole.ContainsKey(holeNum)){
				return _dictweaponHole[holeNum];
			}
			return null;		
		}

		public StrengthVO GetStrengthVO(string key)
		{
			if(_dictStrengthVO.ContainsKey(key)){
				return _dictStrengthVO[key];
			}
			return null;		
		}

		public StrengthStarVO GetStrengthStarVO(string key)
		{
			if(_dictStrgStar.ContainsKey(key)){
				return _dictStrgStar[key];
			}
			return null;		
		}

		public EquipTrainVO GetTrainVO(string key)
		{
			if(_dictTrain.ContainsKey(key)){
				return _dictTrain[key];
			}
			return null;		
		}

		/// <summary>
		/// Returns the whole per-subtype level list; GetLevelVO searches inside it.
		/// </summary>
		public List<EquipLevelVO> GetLevelVOList(int subType)
		{
			if(_dictLvl.ContainsKey(subType))
			{
				return _dictLvl[subType];
			}
			return null;		
		}

		/// <summary>
		/// Reloads only the two polish tables, replacing the dictionaries so later lookups see the
		/// new data; objects returned earlier keep their old values.
		/// </summary>
		public void ResetEquipPolishConfig()
		{
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("EquipPolishStar.txt"))
			{
				_dictpolishStar = Serializer.Deserialize<Dictionary<string , EquipPolishStarVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("EquipPolish.txt"))
			{
				_dictpolish = Serializer.Deserialize<Dictionary<string , EquipPolishVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}
		}

		/// <summary>
		/// Same reload pattern, for the strength and strength-star tables.
		/// </summary>
		public void ResetStrengthConfig()
		{
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("equipStrength.txt"))
			{
				_dictStrengthVO = Serializer.Deserialize<Dictionary<string , StrengthVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}

			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("equipStrengthStar.txt"))
			{
				_dictStrgStar = Serializer.Deserialize<Dictionary<string , StrengthStarVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}
		}
		
		/// <summary>
		/// Reloads only the material-compose dictionary; the list from materialComposeList.txt is
		/// not refreshed.
		/// </summary>
		public void ResetMaterialComposeConfig()
		{
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("materialcompose.txt"))
			{
				_dictMaterialComposeVO = Serializer.Deserialize<Dictionary<int, MaterialComposeVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}
		}
		public void ResetDeComposeEquipConfig()
		{
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("deComposeequip.txt"))
			{
				deComposeEquipVOdict = Serializer.Deserialize<Dictionary<string ,DeComposeEquipVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}
		}
		public void ResetEquiStarConfig()
		{
			using(Stream fs = LocalDataManager.Instance.LoadProtoBufFile("EquipAndStar.txt"))
			{
				_dictEquiStarVO = Serializer.Deserialize<Dictionary<string, EquiStarVO>>(fs);
				fs.Close ();
				fs.Dispose ();
			}
		}

		public EquipPolishStarVO GetEquipPolishStar(string key)
		{
			if(_dictpolishStar.ContainsKey(key)){
				return _dictpolishStar[key];
			}
			return null;		
		}

		
		public EquipPolishVO GetEquipPolish(string key)
		{
			if(_dictpolish.ContainsKey(key)){
				return _dictpolish[key];
			}
			return null;		
		}


		/// <summary>
		/// Scratch storage overwritten by every GetLevelVO call.
		/// </summary>
		private List<EquipLevelVO> elVOs;
		/// <summary>
		/// Finds the entry whose id equals level by a linear scan of the subtype's list, returning
		/// null when either the subtype or the level is missing. Example: GetLevelVO(3, 5) scans
		/// _dictLvl[3] and returns the first element with id 5.
		/// </summary>
		public EquipLevelVO GetLevelVO(int subType, int level)
		{
			elVOs = GetLevelVOList(subType);
			if(elVOs != null)
			{
				
				foreach(EquipLevelVO elVO in elVOs)
				{
					if(elVO.id == level)
					{
						return elVO;
					}
				}				
			}
			return null;		
		}

		/// <summary>
		/// Appends five default-constructed EquipVO objects to the shared list without clearing it
		/// first, then returns that list; a second call therefore yields ten entries.
		/// </summary>
		public List<EquipVO> GetEquipList(){
			EquipVO eVO = null;
			for(int i=0; i<5; i++){
				eVO = new EquipVO();
				_equipList.Add(eVO);
			}
			return _equipList;
		}

		/// <summary>
		/// Clears the shared list, then adds one EquipVO per weapon GoodsInfo, copying id and
		/// subtype before initProperties; the result is empty when getWeaponGoodsArr returns no
		/// items.
		/// </summary>
		public List<EquipVO> GetWeaponList(){

			_equipList.Clear();
			EquipVO eVO = null;
			List<GoodsInfo> goodsInfoList = GoodsListManage.Instance.getWeaponGoodsArr();
			GoodsInfo goodsInfo = null;
			for(int i=0; i < goodsInfoList.Count; i++){
				goodsInfo = goodsInfoList[i];

				eVO = new EquipVO();
				eVO.id = goodsInfo.id;
				eVO.subtype = goodsInfo.subtype;
				eVO.initProperties();
				_equipList.Add(eVO);
			}
			
			return _equipList;
		}

		/// <summary>
		/// Returns null when GoodsListManage has no record for id. Type, subtype and name are read
		/// from eVO.basic only after id and basicId are set.
		/// </summary>
		public EquipVO GetEquipById(int id){
			GoodsInfo info = GoodsListManage.Instance.getGoodsInfo(id);
			EquipVO eVO = null;
			if(info != null){
				eVO = new EquipVO();
				eVO.id = info.id;
				eVO.basicId = info.goods_id;
				eVO.type = eVO.basic.type;
				eVO.subtype = eVO.basic.subtype;
				eVO.name = eVO.basic.goods_name;
				eVO.initProperties();
			}
			return eVO;

		}

		/// <summary>
		/// Same construction as GetEquipById, but passes goodsInfo to initProperties; goodsInfo
		/// must not be null, since its fields are read directly.
		/// </summary>
		public EquipVO GetEquipByGoodsInfo(GoodsInfo goodsInfo){
			EquipVO eVO = new EquipVO();
			eVO.id = goodsInfo.id;
			eVO.basicId = goodsInfo.goods_id;
			eVO.type = eVO.basic.type;
			eVO.subtype = eVO.basic.subtype;
			eVO.name = eVO.basic.goods_name;
			eVO.initProperties(goodsInfo);
			return eVO;
			
		}
		
		/// <summary>
		/// Returns true only for type codes 100 through 105; weaponType falls back to 100, which
		/// lies in this range.
		/// </summary>
		public bool isweapon(int type){
			if(type == 100 || type == 101 || type == 102|| type == 103 || type == 104|| 
			   		type == 105 ){
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true only for codes 1, 2 and 5 through 8; 3 and 4 are excluded.
		/// </summary>
		public bool isEquip(int type){
			if(type ==1 || type == 2 || type == 5 || type == 6 || type == 7 || type == 8 ){
				return true;
			}
			return false;
		}

		/// <summary>
		/// Looks up the basic goods record for the role's gunBodyId on every read, and returns 100
		/// when none is found.
		/// </summary>
		public int weaponType{
			get{
				_basic = GoodsListManage.Instance.getBasicGood(RoleManager.Instance.roleBaseInfo.gunBodyId);
				if(_basic != null){
					return _basic.subtype;
				}else{
					return 100;
				}
			}
		}

		public void AddToEquipList(){
		}
		
		
	
		
		/// <summary>
		/// Maps quality to a name at index quality minus one, clamped to the array. Quality 0 or
		/// below gives the first name; with three names, quality 7 gives index 6, clamped to 2, the
		/// last name.
		/// </summary>
		public string GetQualityName(int quality){
			string retValue = string.Empty;
			int index = quality - 1;
			if(index < 0){
				index = 0;
			}
			if(qualityNameList.Length <= index){
				index = qualityNameList.Length - 1;
			}
			retValue = qualityNameList[index];
			return retValue;
		}

		/// <summary>
		/// Returns one EquipVO per listed item id, in list order; an item the player does not hold
		/// is built from its type id through MakeGoodsInfoByTypeId, so it still appears in the
		/// result.
		/// </summary>
		public List<EquipVO> GetFightDaoJu(){
			List<EquipVO> retList = new List<EquipVO>();
			List<int> needIdList = new List<int> ();
//			增加生命药水
			needIdList.Add(50095);
//			增加体力药水
			needIdList.Add(50096);
//			增加SP药水
			needIdList.Add(50097);
			foreach (int itemId in needIdList){
				GoodsInfo tempGoods =  GoodsListManage.Instance.getOneTypeGoods(itemId);
				if (tempGoods == null){
					tempGoods =  GoodsListManage.Instance.MakeGoodsInfoByTypeId(itemId);
				}
				retList.Add(Instance.GetEquipByGoodsInfo(tempGoods));
			}
			return retList;
		}

		/// <summary>
		/// Wraps the main-weapon GoodsInfo from GoodsListManage through GetEquipByGoodsInfo, so the
		/// same non-null requirement applies.
		/// </summary>
		public EquipVO GetMainWeapon()
		{
			return GetEquipByGoodsInfo(GoodsListManage.Instance.GetMainWeapon());
		}
	}
}
