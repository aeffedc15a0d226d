/*
 * Spins its object two full turns per second and shrinks it to zero width and height over 2
 * seconds, both tweens restarting forever.
 */
using UnityEngine;
using DG.Tweening;

namespace BattleSystem
{
    public class TargetText : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            this.gameObject.transform.DORotate(new Vector3(0, 0, -720), 1.0f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
            this.gameObject.transform.DOScale(new Vector3(0, 0, 1), 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        }
    }
}
