/// <summary>
/// オプションの各ページ。初期値に戻す。
/// </summary>
public interface IOptionHandler {
	void ResetOptionValue();
}
