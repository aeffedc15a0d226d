/// <summary>
/// ナビゲーションを繋ぐ方向。
/// </summary>
public enum PositionSide {
	Up,
	Down,
	Left,
	Right,
}
