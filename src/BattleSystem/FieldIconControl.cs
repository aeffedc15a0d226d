/*
 * Removes a field icon by destroying its particle object and then itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem
{
    public class FieldIconControl : MonoBehaviour
    {

        public Text text;
        public GameObject particle;

        public void Death(){
            Destroy(particle);
            Destroy(gameObject);
        }
    }
}
