using UnityEngine;
using UnityEngine.UI;

using DataSet;

using CoreSystem;

/// <summary>
/// Has no behaviour of its own; the overrides are empty.
/// </summary>
public class SideInfoHandler : ComponentsBase {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	// コンポーネント再取得
	public override void ResetControlComponents() {
	}

	// コンポーネント取得
	public override void SetControlComponents() {
	}
}
