/*
 * Scatters count copies of the particle prefab at random local positions under this object each
 * time Play runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem {
    public class CutinParticle : MonoBehaviour
    {
        public GameObject particle;
        public GameObject cutinBG;
        List<GameObject> sparks;
        public int count = 10;

        // Start is called before the first frame update
        void Start()
        {
        }

        public void Play(int yoffset)
        {
            // Each call replaces the list, leaving earlier sparks in the scene untracked.
            sparks = new List<GameObject>();
            float xRange = gameObject.GetComponent<RectTransform>().sizeDelta.x;
            float yRange = gameObject.GetComponent<RectTransform>().sizeDelta.y;
            for (int i = 0; i < count; i++)
            {
                sparks.Add(Instantiate(particle));
                sparks[i].transform.SetParent(gameObject.transform);
                // Y bounds are ints, so the integer Range applies: yoffset 30 gives -140 up to 79.
                sparks[i].transform.localPosition = new Vector3(Random.Range(-xRange / 2f, xRange / 2f), Random.Range(-110 - yoffset, 110 - yoffset), 0);
            }
        }
    }
}
