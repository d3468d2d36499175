/*
 * Presents a trial weapon offer built from a fixed goods id at five stars, with three fixed skill
 * ids and the generated parts. It shows the weapon model, its summed stats and skill icons, and
 * sends command 30011 when the pay button is clicked. InitUI parks the panels and close button off
 * screen and scales the model up. ShowStart then adds one star effect every 0.2 seconds and
 * finally slides the panels into place. A 30011 reply from the server closes the window, and
 * OnClose removes the network handler and the star container.
 */
using System.Collections.Generic;
using BralaVio.FightCorpse.Configs;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.drop;
using BrateLix.HUD;
using BrateLix.HUD.Windows;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using UnityEngine;
using BrateLix.Scene.Skill;
using BralaVio.FightCorpse.Common;
using BrateLix.Scene.Characters;
using BrateLix.Scene.Shop;
using BrateLix.Scene.BackPack;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.VO.Equip;
using BrateLix.Local;
using BrateLix.Scene.VO.BackPack;
using System.Text;
using BrateLix.Scene.VO.Skill;

namespace BralaVio.FightCorpse.HUD.Windows
{
	public class ShiYongLiBao : BaseWindow
	{
		//掉落Id
		private const int dropId = 10014;
		public GameObject btnPay;
		public GameObject gun;
		public GameObject gun_other;
		//枪支的属性加成
		public GameObject spCaoZhi;
		public GameObject skillContent;
		public GameObject labGet;
		public GameObject[] skillArr;
		
		//掉落物品
		private DropVO dropItem;
		private GameObject newStarCotent;
		private WeaponShow weaponShowBox;
		public UILabel[] WeapoProArr;
		public UILabel labWeaponName;
		//枪支MD的命令
		private CCMD30011 cCMD30011 = new CCMD30011();

		private SkillInfoTip skillInfoTip;

		/// <summary>
		/// weaponStar is copied from the command's star in InitUI and bounds the star animation.
		/// curStarIndex counts the stars placed so far.
		/// </summary>
		private int weaponStar = 0;
		private int curStarIndex = 0;

		public override void OnStart()
		{	
			//要显示的掉落道具
			dropItem = DropUtils.GetDropVO(dropId, 30);
			btnPay.AddComponent<UIEventListener>().onClick = OnClickHandler;
			// Removed again in OnClose, so the closed window does not stay subscribed to every
			// server message.
			NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
			//调用基类
			base.OnStart();	
			InitUI();		
		}
		public void OnClickHandler(GameObject go){
			// The command was filled in InitUI, so the click only sends it. The window stays open
			// until the 30011 reply arrives.
			SendDataToServer(30011,cCMD30011);
		}
		private void OnReceiveServerData(int cmd, BaseCommand data){
			switch (cmd)
			{
				case 30011:
					Close();
					break;
				default:
					break;
			}
		}

		private void InitUI(){
			// Panels start 1000 units left or right of their final spots and the close button is
			// moved aside too. ShowStart tweens them all into place once every star is shown.
			closeBtn.transform.localPosition=new Vector3(1000,0,0);
			gun_other.transform.localPosition=new Vector3(1000,-145,0);
			spCaoZhi.transform.localPosition=new Vector3(-1000,-145,0);
			skillContent.transform.localPosition=new Vector3(-1000,-145,0);
			btnPay.transform.localPosition=new Vector3(-1000,-145,0);
			//枪支的掉落（只能掉落一只枪支）
			List<int> code = new List<int>();
			foreach(ItemVO item in dropItem.items){
				code.Add(item.id);
			}
			//生成枪支的掉落
			SCMD30012 sCMD30012=LocalManager.Instance.MakeTryWeapon(40100);
			//装填指令
			cCMD30011.goods_id=sCMD30012.goods_id;
			//试用装备的星级
			cCMD30011.star=5;
			cCMD30011.partList=sCMD30012.partList;
			cCMD30011.skillIdList.Add(20004);
			cCMD30011.skillIdList.Add(20008);
			cCMD30011.skillIdList.Add(20025);
			
			weaponStar=cCMD30011.star;
			//计算该装备的属性加成
			var weaponVo = EquipUtils.CalculateEquipProperties(cCMD30011.goods_id,weaponStar);
		
			//遍历部件数组 
			for(int i = 0; i < sCMD30012.partList.Count; i++){
				// Each part's stats at the weapon's star level are added onto the base weapon's,
				// so a base attack of 100 with parts of 10 and 5 gives 115. A part with no
				// computed stats still fills its slot id below.
				var goodsId=sCMD30012.partList[i];
				var partVo=EquipUtils.CalculateEquipProperties(goodsId,weaponStar);
				if(partVo != null){
					weaponVo.attack+=partVo.attack;
					weaponVo.hit+=partVo.hit;
					weaponVo.crit+=partVo.crit;
					weaponVo.att_distan+=partVo.att_distan;
					weaponVo.weapon_speed+=partVo.weapon_speed;
					weaponVo.bullet_num+=partVo.bullet_num;
				}
				//计算枪支部件的附加属性
				var subType=GoodsListManage.Instance.getBasicGood(goodsId).subtype;
				// Subtypes 0 to 5 record the part's goods id in the matching slot field of
				// weaponVo. Any other subtype only contributes stats.
				switch(subType){
					//枪托
					case 0: weaponVo.buttstockId=goodsId;break;
					//镜头
					case 1:	weaponVo.finderAdapterId=goodsId;break;
					//枪管
					case 2:  weaponVo.saggingId=goodsId;break;
					//子弹
					case 3:  weaponVo.cartridgeId=goodsId;break;
					//消声器
					case 4:  weaponVo.mufflerId=goodsId;break;
					//枪管护木
					case 5:  weaponVo.guardTimberId=goodsId;break;
					default:  break;
				}
			}
			//枪支的UI
			weaponShowBox = gun.AddComponent<WeaponShow>();
			//停留的位置
			var newGun=weaponShowBox.ShowWeapon(weaponVo,new Vector3(0,0,-250),Vector3.one);
			
			//名字
			labWeaponName.text=weaponVo.basic.goods_name;
			// Label index picks the stat: 0 attack, 1 hit, 2 crit, 3 att_distan, 4 weapon_speed, 5
			// bullet_num. The value is wrapped in a color tag closed by [-], and labels past index
			// 5 keep their text.
			for (int i=0;i<WeapoProArr.Length;i++){
				StringBuilder builder1=new StringBuilder();
				switch(i){
					case 0:  	
						WeapoProArr[i].text=string.Concat(LanguageManager.Instance.GetValueByKey("LABEL21"),"：[66ff00]",weaponVo.attack,"[-]");  break;
					case 1:  
						WeapoProArr[i].text=string.Concat(LanguageManager.Instance.GetValueByKey("LABEL24"),"：[66ff00]",weaponVo.hit,"[-]"); 	 break;
					case 2:  
						WeapoProArr[i].text=string.Concat(LanguageManager.Instance.GetValueByKey("LABEL26"),"：[66ff00]",weaponVo.crit,"[-]"); 	 break;
					case 3:  
						WeapoProArr[i].text=string.Concat(LanguageManager.Instance.GetValueByKey("SHE_CHENG"),"：[66ff00]",weaponVo.att_distan,"[-]");   break;
					case 4:  
						builder1.Append(LanguageManager.Instance.GetValueByKey("SHE_SHU"));
						builder1.Append(" : [66ff00]");
						// Speed alone is formatted through MakeEquipPropertyValue and gets a
						// localized unit suffix; the other cases print the raw number.
						builder1.Append(EquipUtils.MakeEquipPropertyValue(weaponVo.weapon_speed , false));
						builder1.Append(LanguageManager.Instance.GetValueByKey("SHE_SHU_DANWEI")+"[-]");
						WeapoProArr[i].text=builder1.ToString();
						 break;
					case 5:  
						WeapoProArr[i].text=string.Concat(LanguageManager.Instance.GetValueByKey("LABEL30"),"：[66ff00]",weaponVo.bullet_num,"[-]");  break;
					default: break;
				}
			}
            //绑定试验枪支的滑动事件
            gun.GetComponent<UIEventListener>().onDrag = OnWeaponDrag;
            
            //获取全部的技能
            Transform skillBtn=null;
            for (int i=0;i<skillArr.Length;i++){
				skillBtn=skillArr[i].transform;
				// Slots below the count get an icon, the id text and the press handler. The
				// remaining slots have their icon and handler cleared, so they show empty and
				// ignore presses.
				if(i<sCMD30012.skillIdList.Count){
					SkillVo skillVo=SkillManager.Instance.GetSkillVOByTypeId(cCMD30011.skillIdList[i]);
					// UI
					skillBtn.FindChild("icon").GetComponent<UITexture>().mainTexture=ResourcesManager.Instance.LoadSkillIcon(skillVo.icon);
					// The id is stored as label text because OnSkillPress reads it back with
					// int.Parse to look up the skill for its tip.
					skillBtn.FindChild("labID").GetComponent<UILabel>().text=string.Concat("",skillVo.skill_id);
					skillBtn.gameObject.GetComponent<UIEventListener>().onPress=OnSkillPress;
				}else{
					skillBtn.FindChild("icon").GetComponent<UITexture>().mainTexture=null;
					skillBtn.gameObject.GetComponent<UIEventListener>().onPress=null;
				}
			}
			//添加星星动画效果
			TweenScale.Begin(newGun, 0.3f, new Vector3(350f,350f,350f));
			// The model scale tween and the first star both take 0.3 seconds, so stars begin once
			// the model has grown.
			Invoke("ShowStart",0.3f);

			SetEeffctRenderQueue(this.gameObject);
		}
		//技能按钮
		public void OnSkillPress(GameObject go, bool isPressed){
			// A press closes any open tip before opening a fresh one, and a release closes it. At
			// most one tip exists, and only while the button is held.
			if(isPressed){
				if(this.skillInfoTip!=null){
					this.skillInfoTip.OnClose(null);
					this.skillInfoTip=null;
				}
				string idStr=go.transform.FindChild("labID").GetComponent<UILabel>().text;
				int id=int.Parse(idStr);
				SkillVo skillVo=SkillManager.Instance.GetSkillVOByTypeId(id);
				GameObject tipSkill = ShowWindow("SkillInfoTip");
				skillInfoTip = tipSkill.GetComponent<SkillInfoTip>();
				skillInfoTip.SetData(skillVo);
				skillInfoTip.transform.localPosition = new Vector3(50f, -220f, -500);
				NGUITools.BringForward(tipSkill);
			}else{
				if(this.skillInfoTip!=null){
					this.skillInfoTip.OnClose(null);
					this.skillInfoTip=null;
				}
			}
		}
		//添加星星的动画效果
		private void ShowStart()
		{
			// The container is created once as an object with no parent, which is why OnClose
			// destroys it explicitly.
			if(newStarCotent == null)
			{
				newStarCotent = new GameObject();
				NGUITools.SetLayer(newStarCotent, LayerType.LayerUIEffect);
				newStarCotent.transform.localScale = Vector3.one * 0.7f;
			}
			newStarCotent.transform.localPosition = new Vector3(-0.38f, 0.25f, 0);

			// Each call places one star and reschedules itself. With five stars they appear at
			// 0.3, 0.5, 0.7, 0.9 and 1.1 seconds, and the call at 1.3 seconds finds curStarIndex
			// equal to weaponStar and runs the slide-in tweens.
			if (curStarIndex < weaponStar)
			{
				curStarIndex++;
				GameObject star = ResourcesManager.Instance.InstantiateEffect("QHxingxing", Vector3.zero);
				NGUITools.SetLayer(star, LayerType.LayerUIEffect);
				NGUITools.SetChildLayer(star.transform, LayerType.LayerUIEffect);

				star.transform.parent = newStarCotent.transform;
				star.transform.localScale = Vector3.one;
				// Stars are spaced 0.27 apart, so five stars sit at x 0, 0.27, 0.54, 0.81 and 1.08
				// inside the container.
				star.transform.localPosition = new Vector3(0.27f * (curStarIndex - 1), 0.5f, 0);
				
				//添加向右移动一个星星的位移
				Invoke("ShowStart", 0.2f);
			}
			else
			{
				//播放动画
				TweenPosition tp;
				tp = TweenPosition.Begin(gun_other, 0.2f, new Vector3(-213, -145, 0));
				tp = TweenPosition.Begin(spCaoZhi, 0.2f, new Vector3(96,-167, 0));
				tp = TweenPosition.Begin(skillContent, 0.2f, new Vector3(0, 212.4f, 0));
				tp = TweenPosition.Begin(btnPay, 0.2f, new Vector3(0, 93, 0));
				tp = TweenPosition.Begin(gun, 0.2f, new Vector3(0, 62, 0));
				//展示关闭按钮
				tp = TweenPosition.Begin(closeBtn.gameObject, 0.2f, Vector3.zero);
			}
		}
		
		
		// 当枪支拖着的时候调用
		private void OnWeaponDrag(GameObject go, Vector2 delta)
		{
			// weaponShowBox is set only in InitUI. The Unity object test also fails once the
			// component has been destroyed, so such drags are ignored.
			if (weaponShowBox)
			{
				weaponShowBox.OnDrag(delta);
			}
		}
		public override void OnClose(GameObject button)
		{
			NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
		    if (newStarCotent != null)
		    {
			    Destroy(newStarCotent);
		    }

			base.OnClose(button);
		}

	}
	
}
