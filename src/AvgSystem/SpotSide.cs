namespace AvgSystem
{
    /// <summary>
    /// スポットライトの左右
    /// </summary>
    public enum SpotSide
    {
        Left,
        Right
    }
}
