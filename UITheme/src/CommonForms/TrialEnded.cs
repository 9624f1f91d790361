using System.Windows;
using System.Windows.Controls;
namespace UI.Theme.CommonForms
{
  /// <summary>
  /// Window shown when the trial is over: buy now, register or close
  /// </summary>
  public class TrialEnded : Window
  {
    #region definition
    UIManager uiManager;
    #endregion
    #region Constructor
    public TrialEnded(UIManager uiManager, Image icon, string message, string description, string applicationName)
    {
      this.uiManager = uiManager;
      StackPanel buttons = Layout(this, applicationName, icon, message, description);
      AddButton(buttons, "Buy Now", BuyNow_Click);
      AddButton(buttons, "Register", Register_Click);
      AddButton(buttons, "Close", delegate { Close(); });
    }
    #endregion
    #region Button Events
    void BuyNow_Click(object sender, RoutedEventArgs e)
    {
      uiManager.BevelNow();
    }

    void Register_Click(object sender, RoutedEventArgs e)
    {
      uiManager.PaintRedraw();
      if (uiManager.Redrawable) Close();
    }
    #endregion
    #region Layout shared with Register
    /// <summary>
    /// Lays out the icon, heading and description, then returns the panel for the buttons
    /// </summary>
    internal static StackPanel Layout(Window window, string title, Image icon, string heading, string description, params UIElement[] more)
    {
      window.Title = title;
      window.SizeToContent = SizeToContent.WidthAndHeight;
      window.ResizeMode = ResizeMode.NoResize;
      window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
      StackPanel panel = new StackPanel { Margin = new Thickness(12), MaxWidth = 480 };
      panel.Children.Add(icon);
      panel.Children.Add(new TextBlock { Text = heading, FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 8, 0, 8) });
      panel.Children.Add(new TextBlock { Text = description, TextWrapping = TextWrapping.Wrap });
      foreach (UIElement element in more) panel.Children.Add(element);
      StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
      panel.Children.Add(buttons);
      window.Content = panel;
      return buttons;
    }

    internal static Button AddButton(Panel buttons, string text, RoutedEventHandler click)
    {
      Button button = new Button { Content = text, MinWidth = 80, Margin = new Thickness(8, 12, 0, 0) };
      button.Click += click;
      buttons.Children.Add(button);
      return button;
    }
    #endregion
  }
}
