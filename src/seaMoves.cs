/*
 * Animates a sea surface: it bobs between heights 6 and 5 in an endless 10 second loop and scrolls
 * its texture.
 */
using UnityEngine;
using DG.Tweening;

public class seaMoves : MonoBehaviour {

	private Renderer ren;
	void Start() {
		ren = GetComponent<Renderer>();

        Vector3 P0= transform.position;
        P0.y = 6;
        transform.position = P0;
        Sequence seq = DOTween.Sequence();
		seq.Append(
            transform.DOLocalMoveY( 5, 6 ).SetEase( Ease.InOutCubic)
        );
		seq.Append(
            transform.DOLocalMoveY(6, 4).SetEase( Ease.InOutCubic)
        );
		seq.SetLoops(-1);  
		seq.Play();
	}
	
	
	void Update () {
		Vector2 pos = ren.material.mainTextureOffset;
		// Scrolls 0.01 per second on both axes, and subtracting the floor keeps the offset within
		// 0 to 1.
		pos.x -= 0.01f*Time.deltaTime;;
		pos.x -= UnityEngine.Mathf.Floor(pos.x);
		pos.y -= 0.01f * Time.deltaTime;
		pos.y -= UnityEngine.Mathf.Floor(pos.y);

		ren.material.mainTextureOffset = pos;
	}
}
