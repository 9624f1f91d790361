namespace UI.Theme
{
  /// <summary>
  /// Settings shared by the applications that use this theme
  /// </summary>
  public static class CommonUI
  {
    // application title, also the name of its local application data folder
    public const string ApplicationTitle = "RSSAutoGen";
  }
}
