/// <summary>
/// ViewObjectData をまとめる部品(OperationView の _Panel)。
/// </summary>
public class ViewObjectDatas : ComponentsBase {
}
