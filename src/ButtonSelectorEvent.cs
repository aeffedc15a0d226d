using UnityEngine.Events;

/// <summary>
/// 選択部品の変更通知(オブジェクト名, 値)。
/// </summary>
[System.Serializable]
public class ButtonSelectorEvent : UnityEvent<string, float> {
}
