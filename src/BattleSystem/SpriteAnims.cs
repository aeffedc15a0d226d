/*
 * Shows a label, optionally followed by a number, and flips the object's image between two sprites
 * until Stop deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

namespace BattleSystem
{
	public class SpriteAnims : MonoBehaviour {

		public List<Sprite> image;

		public IEnumerator Play(string txt, int val) {

			gameObject.SetActive(true);
			transform.Find("TextAB").GetComponent<Text>().text = txt;
			// A value of zero or below is left off the label.
			if (val > 0 )
			{
				transform.Find("TextAB").GetComponent<Text>().text += val.ToString();
			}

			// Each cycle needs image[0] and image[1]. The active flag is checked only at the end
			// of a cycle.
			while (true)
			{
				gameObject.GetComponent<Image>().sprite = image[0];
				yield return new WaitForSeconds(0.25f);
				gameObject.GetComponent<Image>().sprite = image[1]; 
				yield return new WaitForSeconds(0.5f);

				if (gameObject.activeSelf == false)
				{
					yield break;
				}

			}

		}

		public void Stop() {
			gameObject.SetActive(false);
		}

	}
}
