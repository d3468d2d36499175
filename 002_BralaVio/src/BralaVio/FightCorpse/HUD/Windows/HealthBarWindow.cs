/*
 * Shows a character's hit points as an "hp/maxHp" label and a foreground sprite whose width scales
 * with the hp fraction, refreshed each frame once Initialize has found both child objects.
 */
using BrateLix.Scene.Characters;

namespace BralaVio.FightCorpse.HUD.Windows
{
	public class HealthBarWindow : BrateLix.HUD.Windows.BaseWindow
	{
		public Character owner;

		public UnityEngine.GameObject foreground;
		public UnityEngine.GameObject lbGameObject;
		public HealthBarWindow ()
		{
		}

		public override void Initialize()
		{
			foreground = transform.FindChild ("Panel/HealthBar/Foreground").gameObject;
			lbGameObject = transform.FindChild ("Panel/HealthBar/Label").gameObject;

		}

		public void Update ()
		{
			if (owner != null) {
				// Full health gives 190; 50 of 200 hp gives 190 * 0.25 = 47.5, truncated to 47
				// below. Casting maxHp to float keeps the division fractional.
				var width = 190f * (owner.DataVo.hp / (float)owner.DataVo.maxHp);
				lbGameObject.GetComponent<UILabel> ().text = owner.DataVo.hp + "/" + owner.DataVo.maxHp;
				foreground.GetComponent<UISprite> ().width = (int)width;
			}

		}


	}
}
