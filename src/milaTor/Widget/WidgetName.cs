namespace milaTor.Widget
{
    /// <summary>
    /// Names of the widgets that WidgetManager shows, one for each class deriving from Widget.
    /// </summary>
    public enum WidgetName
    {
        None,
        DailyPanel,
        LevelSelectPanel,
    }
}
