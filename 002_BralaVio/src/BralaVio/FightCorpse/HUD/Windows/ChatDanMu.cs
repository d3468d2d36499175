using UnityEngine;

namespace BralaVio.FightCorpse.HUD.Windows
{
    /// <summary>
    /// 弹幕: each line added is a copy of labItem (kept hidden) on a random one of lineCount rows
    /// below it. It starts where labItem stands, at the right, crosses to the same distance on the
    /// left in duration seconds and is then removed.
    /// </summary>
    public class ChatDanMu : MonoBehaviour
    {
        public UILabel labItem;

        public int lineCount = 5;

        public float lineHeight = 40f;

        public float duration = 8f;

        public void Add(string text, Color color)
        {
            GameObject go = NGUITools.AddChild(gameObject, labItem.gameObject);
            go.SetActive(true);
            UILabel label = go.GetComponent<UILabel>();
            label.text = text;
            label.color = color;

            Vector3 pos = labItem.transform.localPosition;
            pos.y -= lineHeight * Random.Range(0, lineCount);
            go.transform.localPosition = pos;
            pos.x = -pos.x;
            TweenPosition.Begin(go, duration, pos);
            Destroy(go, duration);
        }
    }
}
