using System.Windows;
using System.Windows.Controls;
namespace UI.Theme.CommonForms
{
  /// <summary>
  /// Window that registers a licence key
  /// </summary>
  public class Register : Window
  {
    #region definition
    UIManager uiManager;
    TextBox keyTextBox = new TextBox { MinWidth = 240 };
    #endregion
    #region Constructor
    public Register(UIManager uiManager, string applicationName, double version, Image icon, string description)
    {
      this.uiManager = uiManager;
      StackPanel buttons = TrialEnded.Layout(this, "Register " + applicationName, icon,
        applicationName + " " + string.Format("{0:0.0}", version), description,
        new Label { Content = "License key:", Margin = new Thickness(0, 8, 0, 0) }, keyTextBox);
      TrialEnded.AddButton(buttons, "Register", Register_Click).IsDefault = true;
      TrialEnded.AddButton(buttons, "Buy Now", BuyNow_Click);
      TrialEnded.AddButton(buttons, "Cancel", delegate { Close(); }).IsCancel = true;
    }
    #endregion
    #region Button Events
    void Register_Click(object sender, RoutedEventArgs e)
    {
      string message;
      if (uiManager.SetWindowTitle(keyTextBox.Text, out message))
        Close();
      else
        MessageBox.Show(this, message, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
    }

    void BuyNow_Click(object sender, RoutedEventArgs e)
    {
      uiManager.BevelNow();
    }
    #endregion
  }
}
