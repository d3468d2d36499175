/*
 * Loads map, chapter-completion, career and dungeon-reward tables from protobuf files into
 * dictionaries held by one shared instance, then answers lookups and merges server progress into
 * the loaded objects. InitData must run before any lookup, since it replaces the initial
 * dictionaries and is the only place _cityDict gets a value. UpdateMapInfo writes open, pass and
 * star state onto the MapVO objects inside each CityVO, then recomputes per-city star totals and
 * pass levels. UpdateFuBenAwardList changes reward statuses in place, so anyone holding these
 * objects sees the changes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using BrateLix.LocalData;
using BrateLix.Scene.VO.map;
using BralaVio.FightCorpse.VO.Player;

namespace BrateLix.Scene.Map
{
    public class MapManager
    {

        /// <summary>
        /// Created eagerly when the class is first used; the public constructor still allows other
        /// instances, each with its own dictionaries.
        /// </summary>
        private static readonly MapManager _instance = new MapManager();

        /// <summary>
        /// Each stream is closed before the variable is reused for the next file; a file that fails
        /// to load or deserialize throws and leaves the dictionaries after it at their previous
        /// contents.
        /// </summary>
        public void InitData()
        {
            Stream fs = LocalDataManager.Instance.LoadProtoBufFile("Map.txt");
            _cityDict = ProtoBuf.Serializer.Deserialize<Dictionary<int, CityVO>>(fs);
            fs.Close();
            fs.Dispose();

            fs = LocalDataManager.Instance.LoadProtoBufFile("mapcomplete.txt");
            _mCDict = ProtoBuf.Serializer.Deserialize<Dictionary<int, MapCompleteTypeVO>>(fs);
            fs.Close();
            fs.Dispose();
            fs = LocalDataManager.Instance.LoadProtoBufFile("roleCareer.txt");
            careerDic = ProtoBuf.Serializer.Deserialize<Dictionary<int, CareerVO>>(fs);
            fs.Close();
            fs.Dispose();

            fs = LocalDataManager.Instance.LoadProtoBufFile("fubenaward.txt");
            fuBenAwardDic = ProtoBuf.Serializer.Deserialize<Dictionary<string, FuBenAwardVO>>(fs);
            fs.Close();
            fs.Dispose();

        }

        public static MapManager Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Stays null until InitData runs, so the lookups and updates that read it need InitData
        /// first.
        /// </summary>
        private Dictionary<int, CityVO> _cityDict;

        public Dictionary<int, BrateLix.Scene.VO.map.CityVO> CityDic
        {
            get { return _cityDict; }
        }

        /// <summary>
        /// Starting as empty dictionaries means lookups on these tables return null before InitData
        /// instead of throwing; InitData replaces them outright.
        /// </summary>
        Dictionary<int, MapCompleteTypeVO> _mCDict = new Dictionary<int, MapCompleteTypeVO>();

        public Dictionary<int, MapCompleteTypeVO> MapCompleteTypeDict
        {
            get { return _mCDict; }
        }

        /// <summary>
        /// An unknown city id gives null rather than an exception.
        /// </summary>
        public CityVO GetCityVOById(int id)
        {
            if (_cityDict.ContainsKey(id))
            {
                return _cityDict[id];
            }
            return null;
        }

        /// <summary>
        /// Null when the city is unknown; otherwise whatever CityVO.GetMapVo gives for mapId.
        /// </summary>
        public MapVO GetMapVOById(int cityId, int mapId)
        {
            CityVO vo = GetCityVOById(cityId);
            if (vo != null)
            {
                return vo.GetMapVo(mapId);
            }
            return null;
        }



        Dictionary<int, CareerVO> careerDic = new Dictionary<int, CareerVO>();

        /// <summary>
        /// Keys have the form cityid_star, as built in UpdateFuBenAwardList; for example, city 3
        /// with star 6 gives "3_6".
        /// </summary>
        Dictionary<string, FuBenAwardVO> fuBenAwardDic = new Dictionary<string, FuBenAwardVO>();
        /// <summary>
        /// 获取副本宝箱列表
        /// </summary>
        /// <param name="cityid"></param>
        /// <returns></returns>
        public List<FuBenAwardVO> GetFuBenAwardList(int cityid)
        {
            // Scans every reward entry instead of using keys, so the result follows dictionary
            // enumeration order and is empty for a city with no rewards.
            List<FuBenAwardVO> list = new List<FuBenAwardVO>();
            foreach (FuBenAwardVO item in fuBenAwardDic.Values)
            {
                if (item.cityid == cityid)
                {
                    list.Add(item);
                }
            }
            return list;
        }
        public FuBenAwardVO GetFuBenAwardVO(string key)
        {
            if (fuBenAwardDic.ContainsKey(key))
            {
                return fuBenAwardDic[key];
            }
            return null;
        }



        public CareerVO GetCareerInfo(int id)
        {
            if (careerDic.ContainsKey(id))
            {
                return careerDic[id];
            }
            return null;
        }

        /// <summary>
        /// 战魂核心行动力的恢复时间
        /// </summary>
        /// <returns></returns>
        public int EnergyTime()
        {
            // Always taken from the career entry with id 1.
            CareerVO vo = GetCareerInfo(1);
            return vo.energy_time;

        }

        /// <summary>
        /// The first pass copies each server entry onto the matching MapVO and skips entries whose
        /// city id is unknown. The city is marked opened even when map_id is not found in it. A
        /// status_1 above 0 means opened, and exactly 2 means passed.
        /// </summary>
        public void UpdateMapInfo(List<OpenMapVO> list)
        {
            CityVO cityVO = null;
            MapVO mapVO = null;
            foreach (OpenMapVO item in list)
            {
                if (_cityDict.ContainsKey(item.city_id))
                {
                    cityVO = _cityDict[item.city_id];
                    cityVO.isOpened = true;
                    mapVO = cityVO.GetMapVo(item.map_id);
                    if (mapVO != null)
                    {
                        mapVO.isOpened = item.status_1 > 0;
                        mapVO.isPass = item.status_1 == 2;
                        mapVO.star_1 = item.star_1;
                        mapVO.star_2 = item.star_2;
                        mapVO.star_3 = item.star_3;
                        mapVO.isShow = item.isShow;
                        mapVO.passLevel = item.level;

                        mapVO.status_1 = item.status_1;
                        mapVO.status_2 = item.status_2;
                        mapVO.status_3 = item.status_3;
                    }
                }
            }

            int mapIndex = 1;
            int loopIndex = 1;
            //更新当前章节的信息
            foreach (CityVO item in _cityDict.Values)
            {
                // Every city has its star counts reset, but only opened cities get them
                // recomputed; totalStar grows by 9 per map.
                mapIndex = 1;
                loopIndex = 1;
                item.curStar = 0;
                item.totalStar = 0;
                if (item.isOpened)
                {
                    foreach (MapVO mItem in item.maps)
                    {
                        item.curStar += mItem.star_1 + mItem.star_2 + mItem.star_3;
                        item.totalStar += 9;
                        // passLevel becomes the highest status tier above 0 across the city's
                        // maps, with a minimum of 1; for example, maps with statuses (2,2,1) and
                        // (2,0,0) give 3.
                        loopIndex = 1;
                        if (mItem.status_1 > 0)
                        {
                            loopIndex = 1;
                        }
                        if (mItem.status_2 > 0)
                        {
                            loopIndex = 2;
                        }
                        if (mItem.status_3 > 0)
                        {
                            loopIndex = 3;
                        }
                        if (loopIndex > mapIndex)
                        {
                            mapIndex = loopIndex;
                        }
                    }
                    item.passLevel = mapIndex;

                    // passStar becomes the smallest count of leading statuses of at least 2 among
                    // the maps; for example, (2,2,1) gives 2 and (2,1,0) gives 1, so passStar is
                    // 1.
                    mapIndex = 3;
                    foreach (MapVO mItem in item.maps)
                    {
                        if (mItem.status_1 < 2)
                        {
                            loopIndex = 0;
                        }
                        else if (mItem.status_2 < 2)
                        {
                            loopIndex = 1;
                        }
                        else if (mItem.status_3 < 2)
                        {
                            loopIndex = 2;
                        }
                        if (loopIndex < mapIndex)
                        {
                            mapIndex = loopIndex;
                        }
                    }
                    item.passStar = mapIndex;
                }

            }
        }

        /// <summary>
        /// 更新副本宝箱
        /// </summary>
        /// <param name="list"></param>
        public void UpdateFuBenAwardList(List<FuBenAwardVO> list)
        {
            string key = string.Empty;
            foreach (FuBenAwardVO item in list)
            {
                // The key must match the keys loaded from fubenaward.txt. Entries with no matching
                // key are ignored, and only status is copied across.
                key = item.cityid.ToString() + "_" + item.star;
                if (fuBenAwardDic.ContainsKey(key))
                {
                    fuBenAwardDic[key].status = item.status;
                }
            }
        }


        public MapVO GetMapById(int mapId)
        {
            // Searches every city's maps in turn and returns the first map with that id in
            // dictionary order, or null.
            foreach (CityVO city in _cityDict.Select(city => city.Value))
            {
                for (int j = 0, len = city.maps.Count; j < len; j++)
                {
                    if (city.maps[j].id == mapId)
                    {
                        return city.maps[j];
                    }
                }
            }
            return null;
        }

        public MapManager()
        {
        }





        /// <summary>
        /// Returns the cached entry itself after writing into it, so each call resets curNum to 0
        /// and recomputes lTime on the one object all callers share.
        /// </summary>
        public MapCompleteTypeVO GetMapCompleteTypeVO(int mapId)
        {
            if (_mCDict.ContainsKey(mapId))
            {
                MapCompleteTypeVO _mcVo = _mCDict[mapId];
                if (_mcVo.option.Trim() != string.Empty)
                {
                    // option holds pipe-separated integers: "1001|5" sets objId to 1001 and objNum
                    // to 5. A non-numeric part makes Int32.Parse throw. An option of only spaces
                    // leaves objId and objNum as they were.
                    string[] arr = _mcVo.option.Split('|');
                    if (arr.Length > 0)
                    {
                        _mcVo.objId = Int32.Parse(arr[0]);
                    }
                    if (arr.Length > 1)
                    {
                        _mcVo.objNum = Int32.Parse(arr[1]);
                    }
                }
                _mcVo.curNum = 0;
                // For example, a time of 3 gives an lTime of 180.
                _mcVo.lTime = _mcVo.time * 60f;
                return _mcVo;
            }
            return null;
        }
    }
}
