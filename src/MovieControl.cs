using System.Collections;
using UnityEngine;

public class MovieControl : MonoBehaviour {

	//Movie only play in Runtime.
	public MovieTexture movie;
	public float duration;
	private bool isDestroy;
	private Coroutine col;

	// Use this for initialization
	void Start () {
		col = StartCoroutine( moviePlay() );
	}

	IEnumerator moviePlay() {
		movie.Play();
		float waittime = movie.duration;
		Debug.Log( "waittime=" + waittime );
		// When the movie reports no length, the inspector duration is used instead. Another 0.25 s
		// is added before stopping.
		if( waittime <= 0 ) waittime = duration;
		yield return new WaitForSeconds( waittime + 0.25f );
		movie.Stop();
		isDestroy = true;
		yield return null;
	}
	
	// Update is called once per frame
	void Update () {
		// Destruction happens in Update on a later frame. The coroutine is stopped first.
		if( isDestroy ) {
			isDestroy = false;
			StopCoroutine(col);
			Destroy (gameObject);
		}
	}
}
