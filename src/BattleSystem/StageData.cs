/*
 * Loads a sprite by name under the advBgs/ prefix into this object's SpriteRenderer, and starts
 * background music by name unless the name is empty.
 */
using CoreSystem;
using UnityEngine;


namespace BattleSystem
{

	public class StageData : MonoBehaviour
	{


		BattleView BV;

		void Awake()
		{
			BV = GameObject.Find("CanvasUi").GetComponent<BattleView>();

		}

		public void CreateStage(string fn)
		{

			Sprite sp = BinaryLoad.LoadSprite("advBgs/" + fn, 0.5f, 0.5f, BinaryLoad.LoadType.Auto);

			GetComponent<SpriteRenderer>().sprite = sp;
		}

		public void MusicPlay(string fn)
		{
			if (fn == string.Empty)
			{
				return;
			}
			SoundManager5.Instance.bgm.Play(fn, 0.0F, true, false, BinaryLoad.LoadType.Auto);

		}

	}
}
